// Registers a builder for every scene of the game, in build order. A builder creates the scene's
// objects with the game's components and their inspector fields set, as the Unity editor would.
using TimeManagerEngine;
using UnityEngine;

namespace Play
{
    public static class Scenes
    {
        public static readonly string[] Names =
        {
            "MainMenu", "Loader", "MetaMap", "Game_temp",
            "Comics1", "Comics2", "Comics3", "Comics4", "Comics5", "Comics6",
            "Basics", "Sequences", "JsonSamples"
        };

        public static void RegisterAll()
        {
            foreach (string name in Names)
            {
                Engine.RegisterScene(name, Empty);
            }
            Engine.RegisterScene("MainMenu", MainMenuScene.Create);
            Engine.RegisterScene("Loader", LoaderScene.Create);
            Engine.RegisterScene("Game_temp", GameScene.Create);
            Engine.RegisterScene("Basics", DemoScenes.Basics);
            Engine.RegisterScene("Sequences", DemoScenes.Sequences);
            Engine.RegisterScene("JsonSamples", DemoScenes.JsonSamples);
            Engine.RegisterScene("MetaMap", MetaMapScene.Create);
            for (int i = 1; i <= Player.MAX_COMICS; i++)
            {
                int n = i;
                Engine.RegisterScene("Comics" + n, () => ComicsScene.Create(n));
            }
        }

        private static void Empty()
        {
            Globals.Ensure();
            Globals.Camera();
        }
    }
}
