using System;
using System.Collections.Generic;

namespace TimeManagerEngine
{
    // The level tutorials of the scene, each for its level.
    public class TutorialsManager : wqLocalSingletonBehaviour<TutorialsManager>
    {
        [Serializable]
        public class LevelTutorial
        {
            public int level;
            public TutorialImplementation tutorial;
        }

        public List<LevelTutorial> tutorials = new List<LevelTutorial>();

        public bool HasImplementationForLevel(int level)
        {
            return tutorials.Exists(t => t.level == level);
        }
    }
}
