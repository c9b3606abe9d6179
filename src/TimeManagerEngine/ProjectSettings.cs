/*
 * Build-wide switches and texts, set on the object in the first scene.
 */
using UnityEngine;

namespace TimeManagerEngine
{
    public class ProjectSettings : wqGlobalSingletonBehaviour<ProjectSettings>
    {
        public bool IsExstrasEnabled = true;
        public bool IsBonuseLevelsEnabled = true;
        public bool isTrophiesEnabled = true;
        public bool isMPC_build = false;
        public bool showLocalizedGameName = true;
        public bool isCheatEnabled = false;
        public string copyright = string.Empty;
        public Texture2D cursorTexture;
    }
}
