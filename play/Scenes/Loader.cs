// The Loader scene: a progress bar while Player.NextScene loads, and the BackTextureManager that
// prepares a level's background.
using TimeManagerEngine;
using UnityEngine;

namespace Play
{
    public static class LoaderScene
    {
        public static void Create()
        {
            Globals.Ensure();
            Globals.Camera();
            Build.Sprite("Background", null, "bg_loading");
            Build.Label("Loading", null, "loading_txt", 0, 60);
            tk2dSprite bar = Build.Sprite("ProgressBar", null, "progress_bar", 0, -200);
            tk2dUIProgressBar progress = bar.gameObject.AddComponent<tk2dUIProgressBar>();
            Loader loader = Build.Go("Loader").AddComponent<Loader>();
            loader.progresRender = bar.GetComponent<Renderer>();
            loader.progress = progress;
            Build.Go("BackTextureManager").AddComponent<BackTextureManager>();
        }
    }
}
