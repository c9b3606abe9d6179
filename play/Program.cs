// The start: does what the Unity player would for this game. It registers a builder for each
// scene, loads the first scene, runs frames on simulated time and passes the player's input on.
// Usage: dotnet run --project play -- [--data DIR] [--scene NAME] [--cheats]
// Commands, one a line on standard input: click NAME | hover NAME | press NAME | release NAME |
// type NAME TEXT | slide NAME VALUE | toggle NAME | key KEY | pinch AMOUNT | wait SECONDS | show | quit
using System;
using UnityEngine;

namespace Play
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string scene = "MainMenu";
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--data" && i + 1 < args.Length) Engine.PersistentDataPath = args[++i];
                else if (args[i] == "--scene" && i + 1 < args.Length) scene = args[++i];
                else if (args[i] == "--cheats") Globals.CheatsEnabled = true;
                else
                {
                    Console.Error.WriteLine("usage: play [--data DIR] [--scene NAME] [--cheats]");
                    return 2;
                }
            }
            var driver = new Driver(Console.Out);
            driver.Start(scene);
            string line;
            while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
            {
                driver.Execute(line);
            }
            return 0;
        }
    }
}
