/*
 * Makes, while the Loader runs, the texture a level's background is drawn into, sized to the
 * screen.
 */
using UnityEngine;

namespace TimeManagerEngine
{
    public class BackTextureManager : wqLocalSingletonBehaviour<BackTextureManager>
    {
        public static Texture2D BackTexture { get; private set; }

        public void StartCreatingTexture()
        {
            BackTexture = new Texture2D(Screen.width, Screen.height);
        }
    }
}
