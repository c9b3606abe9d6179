using System;
using System.Collections;
using System.Collections.Generic;

namespace TimeManagerEngine
{
    // The level tutorials of the scene, each for its main level. Once the level has started, the
    // tutorial of the current level runs while tutorials are on, and stops when they are turned off.
    public class TutorialsManager : wqLocalSingletonBehaviour<TutorialsManager>
    {
        [Serializable]
        public class LevelTutorial
        {
            public int level;
            public TutorialImplementation tutorial;
        }

        public List<LevelTutorial> tutorials = new List<LevelTutorial>();

        private TutorialImplementation current;

        public bool HasImplementationForLevel(int level)
        {
            return tutorials.Exists(t => t.level == level);
        }

        private IEnumerator Start()
        {
            if (Player.I.SelectedLevelsMode != LevelsModeEnum.mainLevels)
            {
                yield break;
            }
            LevelTutorial levelTutorial = tutorials.Find(t => t.level == Player.I.CurrentLevel);
            if (levelTutorial == null)
            {
                yield break;
            }
            current = levelTutorial.tutorial;
            // LevelDataManager stops game time in its own Start, in this first frame.
            yield return null;
            while (AppTimer.I.gameTimeScale == 0f)
            {
                yield return null;
            }
            Player.I.event_tutorial_enabled_changed += UpdateTutorial;
            UpdateTutorial();
        }

        private void UpdateTutorial()
        {
            if (Player.I.TutorialEnabled && !current.gameObject.activeSelf)
            {
                current.gameObject.SetActive(true);
                current.Launch();
            }
            else if (!Player.I.TutorialEnabled && current.gameObject.activeSelf)
            {
                current.gameObject.SetActive(false);
                GameGUIManager.I.UIBlockerSetActive(false);
            }
        }

        public override void DoDestroy()
        {
            Player.I.event_tutorial_enabled_changed -= UpdateTutorial;
            base.DoDestroy();
        }
    }
}
