// A level's tutorials, dialog, camera zoom and clouds. Each tutorial is an inactive object whose
// children are its steps; a step's button lies over the map object the player should click (where
// the level file places it: a path point and 40 above) and sends the tutorial's handler.
using System.Collections.Generic;
using braneLio;
using TimeManagerEngine;
using UnityEngine;

namespace Play
{
    /// <summary>
    /// Builds the level scene's camera, clouds, tutorials and level 7 dialog.
    /// </summary>
    public static class GameTutorials
    {
        /// <summary>
        /// The camera and clouds come first. Each tutorial is then added to the list through
        /// Tutorial&lt;T&gt;. The list is handed to the manager only after the last tutorial is
        /// added, so it holds levels 1, 2, 4, 5, 9 and 12 in that order.
        /// </summary>
        public static void Create(Transform game)
        {
            GameObject cam = Build.Go("LevelCamera", game);
            cam.AddComponent<tk2dCamera>();
            BoundingBox2D box = cam.AddComponent<BoundingBox2D>();
            // The box size is set through Build.Set by the member name m_Size, so the name must
            // match that field on BoundingBox2D. The same box is then handed to the pinch-to-zoom
            // component as its bounds.
            Build.Set(box, "m_Size", new Vector2(1600, 900));
            cam.AddComponent<PinchToZoomCamera2DTK>().boundingBox = box;

            // i runs 1 and 2. Cloud1 is placed at (-1000, 360) with index 2 and sprite cloud_1.
            // Cloud2 is placed at (-2000, 420) with index 4 and sprite cloud_2.
            for (int i = 1; i <= 2; i++)
            {
                SkyCloud cloud = Build.Go("Cloud" + i, game, -1000 * i, 300 + i * 60).AddComponent<SkyCloud>();
                cloud.index = i * 2;
                cloud.cloudAtlas = Build.Atlas("clouds");
                cloud.cloudSprite = tk2dBaseSprite.AddComponent<tk2dSprite>(cloud.gameObject, cloud.cloudAtlas, "cloud_" + i);
            }

            TutorialsManager manager = Build.Go("TutorialsManager", game).AddComponent<TutorialsManager>();
            manager.transform.localPosition = new Vector3(0, 0, -20);
            Transform tutorialsRoot = manager.transform;
            var list = new List<TutorialsManager.LevelTutorial>();

            // Steps are numbered in the order of the Step calls below, so reordering these lines
            // changes which text key each button gets.
            Tutorial1 tutorial1 = Tutorial<Tutorial1>(tutorialsRoot, 1, list);
            Step(tutorial1, "OnItem_Clicked", 0, 90);
            Step(tutorial1, "OnItem_Clicked", 0, -110);
            Step(tutorial1, "OnItem_Clicked", 60, 50);

            Tutorial2 tutorial2 = Tutorial<Tutorial2>(tutorialsRoot, 2, list);
            Step(tutorial2, "OnNextBtnClicked", 0, -200);
            Step(tutorial2, "OnItem_Clicked", -300, 90);
            Step(tutorial2, "OnItem_Clicked", -300, 290);
            Step(tutorial2, "OnItem_Clicked", -300, -110);

            // This uses the Tutorial2 component under level 4. Its text keys still read
            // tutorial_txt_4_n, because Step takes the number from the object name and not from
            // the component type.
            Tutorial2 tutorial4 = Tutorial<Tutorial2>(tutorialsRoot, 4, list);
            // Only the first step of level 4 also gets a PanelTutorialLevel4 component.
            Step(tutorial4, "OnNextBtnClicked", 0, 200).AddComponent<PanelTutorialLevel4>();
            Step(tutorial4, "OnItem_Clicked", 0, 90);
            Step(tutorial4, "OnNextBtnClicked", 0, -200);

            Tutorial5 tutorial5 = Tutorial<Tutorial5>(tutorialsRoot, 5, list);
            Step(tutorial5, "OnActionQueueButton_Clicked", -300, 90);
            Step(tutorial5, "OnActionQueueButton_Clicked", -300, 290);
            Step(tutorial5, "OnActionQueueButton_Clicked", -300, -110);
            Step(tutorial5, "OnActionDequeuButton_Clicked", -300, -110);
            Step(tutorial5, "OnItem_Clicked", 0, -110);

            // Level 9 is built by hand rather than through Step. It has one inactive TutorBody
            // holding the text, the arrow and a hand button that sends Click.
            Tutorial9 tutorial9 = Tutorial<Tutorial9>(tutorialsRoot, 9, list);
            GameObject body = Build.Go("TutorBody", tutorial9.transform, 0, 0, false);
            tutorial9.TutorBody = body.transform;
            Build.Label("Text", body.transform, "tutorial_txt_9_1", -500, -200);
            Build.Sprite("Arrow", body.transform, "tutorial_arrow", -500, -260);
            Build.Item(Build.Sprite("Button", body.transform, "tutorial_hand", -500, -330).gameObject, tutorial9, "Click");

            // Level 12 has a single Step1 with its arrow at the origin and a tip label 250 above
            // it. Clicking the tip sends OnTip_Clicked.
            ChestTutorial chest = Tutorial<ChestTutorial>(tutorialsRoot, 12, list);
            GameObject step = Build.Go("Step1", chest.transform, 0, 0, false);
            chest.arrow = Build.Sprite("Arrow", step.transform, "tutorial_arrow").transform;
            chest.tip = Build.Label("Tip", step.transform, "tutorial_txt_12_1", 0, 250).transform;
            Build.Item(chest.tip.gameObject, chest, "OnTip_Clicked");
            manager.tutorials = list;
        }

        /// <summary>
        /// The tutorial object is named TutorialLevel plus the level number. Step parses that name
        /// back into the text key, so renaming it breaks every step's text.
        /// </summary>
        private static T Tutorial<T>(Transform parent, int level, List<TutorialsManager.LevelTutorial> list) where T : TutorialImplementation
        {
            T tutorial = Build.Go("TutorialLevel" + level, parent, 0, 0, false).AddComponent<T>();
            list.Add(new TutorialsManager.LevelTutorial { level = level, tutorial = tutorial });
            return tutorial;
        }

        // A step: its text and the button the player follows it with.
        private static GameObject Step(TutorialImplementation tutorial, string handler, float x, float y)
        {
            // The step number is taken from the children already present. For example, the third
            // Step call on level 1 sees 2 children and makes Step3 with key tutorial_txt_1_3.
            // Anything else added under a tutorial before its steps would shift the numbers.
            int n = tutorial.transform.childCount + 1;
            GameObject step = Build.Go("Step" + n, tutorial.transform, 0, 0, false);
            // Cutting the TutorialLevel prefix off the name leaves the level, so TutorialLevel4
            // yields "4".
            Build.Label("Text", step.transform, "tutorial_txt_" + tutorial.name.Substring("TutorialLevel".Length) + "_" + n, 0, 150);
            // The arrow sits 60 above the button, so a button at (0, 90) gets its arrow at (0,
            // 150).
            Build.Sprite("Arrow", step.transform, "tutorial_arrow", x, y + 60);
            Build.Item(Build.Sprite("Button", step.transform, "tutorial_hand", x, y).gameObject, tutorial, handler);
            return step;
        }

        // The dialog of level 7: two pages, each with a button to the next.
        public static void Dialogs(DialogsManager dialogs, Transform prefabs)
        {
            // The dialog sits at z -40 and targets main level 7.
            Dialog dialog = Build.Go("DialogLevel7", prefabs).AddComponent<Dialog>();
            dialog.transform.localPosition = new Vector3(0, 0, -40);
            dialog.TargetLevel = 7;
            dialog.TargetLevelType = LevelsModeEnum.mainLevels;
            dialog.Dialogs = new GameObject[2];
            for (int i = 0; i < 2; i++)
            {
                // Only the first page starts active.
                GameObject page = Build.Sprite("Page" + (i + 1), dialog.transform, "dialog_back", 0, 0, i == 0).gameObject;
                Build.Label("Text", page.transform, "dialog_txt_7_" + (i + 1), 0, 50);
                Build.Button("Next", page.transform, dialog, "NextDialog", 0, -100, "btn_ok");
                dialog.Dialogs[i] = page;
            }
            // This replaces DialogsArr with an array that holds only this dialog.
            dialogs.DialogsArr = new[] { dialog };
        }
    }
}
