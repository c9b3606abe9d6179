// The Game_temp scene: a level. The managers that load and run it, the level's interface (start
// panel and message, tasks, timer, resources, boosts, info and action panels, pause, finish and
// settings windows, dialogs, achievements) and, in GamePrefabs, the prefabs of every map object,
// unit, enemy and effect.
using System.Collections.Generic;
using TimeManagerEngine;
using UnityEngine;

namespace Play
{
    /// <summary>
    /// Builds a whole level scene in code. It makes a "Game" root, fills it with the background,
    /// the GUI, tutorials and the managers, and then hands each manager the prefabs it needs from a
    /// GamePrefabs instance.
    /// </summary>
    public static class GameScene
    {
        public static void Create()
        {
            // Globals.Ensure and Globals.Camera run before anything else, so the shared objects
            // and the camera exist when the level objects are added.
            Globals.Ensure();
            Globals.Camera();
            GameObject game = Build.Go("Game");
            Transform root = game.transform;

            // The background takes the "backgrounds" atlas and starts on the "bg_world_1" sprite.
            // Its five particle packs are stored as GameObjects, not as ParticleSystem components.
            Background background = Build.Go("Background", root).AddComponent<Background>();
            background.backAtlas = Build.Atlas("backgrounds");
            background.backSprite = tk2dBaseSprite.AddComponent<tk2dSprite>(background.gameObject, background.backAtlas, "bg_world_1");
            background.m_ParticlesPack01 = Build.Particles("Particles1", background.transform, 1f, false).gameObject;
            background.m_ParticlesPack02 = Build.Particles("Particles2", background.transform, 1f, false).gameObject;
            background.m_ParticlesPack03 = Build.Particles("Particles3", background.transform, 1f, false).gameObject;
            background.m_ParticlesPack04 = Build.Particles("Particles4", background.transform, 1f, false).gameObject;
            background.m_ParticlesPack05 = Build.Particles("Particles5", background.transform, 1f, false).gameObject;

            // The GUI is built before the prefabs and tutorials because it returns the
            // DialogsManager. GameTutorials.Dialogs then needs that manager together with the
            // prefab holder's transform.
            DialogsManager dialogs = Gui(root);
            // The "Prefabs" holder gets no parent argument, unlike the managers below, which all
            // hang under the Game root.
            GamePrefabs prefabs = new GamePrefabs(Build.Go("Prefabs"));
            GameTutorials.Dialogs(dialogs, prefabs.Root);
            GameTutorials.Create(root);

            // These managers only get a child object of the root each. Their fields are not set
            // here.
            Build.Go("ScheduleHelper", root).AddComponent<ScheduleHelper>();
            Build.Go("LevelDataManager", root).AddComponent<LevelDataManager>();
            Build.Go("TaskManager", root).AddComponent<TaskManager>();
            Build.Go("GameLogicManager", root).AddComponent<GameLogicManager>();
            Build.Go("ActionsQueueManager", root).AddComponent<ActionsQueueManager>();
            Build.Go("ObjectsDataManager", root).AddComponent<ObjectsDataManager>();
            Build.Go("BoostsManager", root).AddComponent<BoostsManager>();
            Build.Go("PathGraph", root).AddComponent<PathGraph>();
            Build.Go("PathesUtility", root).AddComponent<PathesUtility>();
            Build.Go("EnemyManager", root).AddComponent<EnemyManager>();
            // The next four managers take their prefabs from GamePrefabs: the object list, the hex
            // cell, the path mark and the environment object. These are the same objects
            // GamePrefabs built, passed by reference.
            ObjectsManager objects = Build.Go("Objects", root).AddComponent<ObjectsManager>();
            objects.prefabs = prefabs.Objects;
            HexGrid grid = Build.Go("HexGrid", root).AddComponent<HexGrid>();
            grid.cellPrefab = prefabs.Cell;
            PathesHighlighter highlighter = Build.Go("PathesHighlighter", root).AddComponent<PathesHighlighter>();
            highlighter.markPrefab = prefabs.PathMark;
            EnvironmentManager environment = Build.Go("Environment", root).AddComponent<EnvironmentManager>();
            environment.baseEnvObjectPrefab = prefabs.EnvObject;
            // The EffectManager is added first and then handed to GamePrefabs.Effects, which fills
            // all its effect fields.
            prefabs.Effects(Build.Go("EffectManager", root).AddComponent<EffectManager>());
        }

        /// <summary>
        /// Builds the GUI tree under "GUI". Each panel is stored in a GameGUIManager member, set
        /// either directly or through Build.Set with the member's name as a string. A rename of
        /// that member has to be repeated in the string here.
        /// </summary>
        private static DialogsManager Gui(Transform parent)
        {
            GameObject gui = Build.Go("GUI", parent, 0, 0);
            GameGUIManager manager = gui.AddComponent<GameGUIManager>();
            Transform guiRoot = gui.transform;

            // The panels that slide in once the level starts.
            GameObject bottom = Build.Go("BottomPanel", guiRoot, 0, -330);
            // localPosition is set again to give the panel z = -20. The two-coordinate Build.Go
            // call above takes only x and y.
            bottom.transform.localPosition = new Vector3(0, -330, -20);
            // Each show/hide pair used in this method gives both clips a length of 0.5.
            Build.Set(manager, "bottomPanelAnim", Build.Anim(bottom, "bottom_panel_show", 0.5f, "bottom_panel_hide", 0.5f));
            // The button is wired by method name to GameGUIManager.OpenPausePanel and placed at x
            // = 600 on the bottom panel.
            Build.Button("Pause", bottom.transform, manager, "OpenPausePanel", 600, 0);
            // The tutorial toggle button and its label both go into the manager, so it can change
            // the label's text when the button is clicked.
            tk2dUIItem tutorialButton = Build.Button("TutorialButton", bottom.transform, manager, "OnChangeTutorialEnabledButton_clicked", 450, 0);
            Build.Set(manager, "changeTutorialEnabledButton", tutorialButton.gameObject);
            Build.Set(manager, "changeTutorialEnabledLabel", Build.Text("Label", tutorialButton.transform));
            Tasks(bottom.transform);
            Boosts(bottom.transform);

            // The resources panel sits top left at (-450, 340). Its four counters start at "0" and
            // are spaced 100 apart: food 0, wood 100, stone 200, gem 300.
            GameObject resources = Build.Go("ResourcesPanel", guiRoot, -450, 340);
            Build.Set(manager, "resourcesPanelAnim", Build.Anim(resources, "resource_panel_show", 0.5f, "resource_panel_hide", 0.5f));
            ResourcesHavePanel have = resources.AddComponent<ResourcesHavePanel>();
            have.valueFood = Build.Text("Food", resources.transform, "0", 0, 0);
            have.valueWood = Build.Text("Wood", resources.transform, "0", 100, 0);
            have.valueStone = Build.Text("Stone", resources.transform, "0", 200, 0);
            have.valueGem = Build.Text("Gem", resources.transform, "0", 300, 0);

            // The timer panel mirrors the resources panel at (450, 340). TimerPanel itself sits
            // one level down, under TimerPanelRoot, so the show/hide animation moves the root.
            GameObject timerRoot = Build.Go("TimerPanelRoot", guiRoot, 450, 340);
            Build.Set(manager, "timerPanelAnim", Build.Anim(timerRoot, "timer_panel_show", 0.5f, "timer_panel_hide", 0.5f));
            Timer(timerRoot.transform);

            Info(guiRoot);
            Actions(guiRoot);

            // The achievement panel's trophy starts as AchievementType.Expert5 at scale 1.
            // AchievementManager gets a reference to this panel.
            GameAchievementPanel achievementPanel = Build.Go("GameAchievementPanel", guiRoot, 0, 200).AddComponent<GameAchievementPanel>();
            achievementPanel.anim = Build.Anim(achievementPanel.gameObject, "game_achievement_show", 0.5f, "game_achievement_hide", 0.5f);
            achievementPanel.trophieIcon = Play.Windows.Trophy("Trophy", achievementPanel.transform, AchievementType.Expert5, 0, 0, 1f);
            Build.Go("AchievementManager", guiRoot).AddComponent<AchievementManager>().panel = achievementPanel;
            Play.Windows.Description(guiRoot);

            // The TestTimer is created here so the same instance can be given to the windows built
            // below, where StartMessage.Timer takes it.
            TestTimer testTimer = Build.Go("ElapsedTime", guiRoot, 0, 340).AddComponent<TestTimer>();
            testTimer.TimerCountText = testTimer.gameObject.AddComponent<UnityEngine.UI.Text>();

            DialogsManager dialogs = Build.Go("DialogsManager", guiRoot).AddComponent<DialogsManager>();
            // The three blockers in this scene get different values: UI blocker -10, dialog shadow
            // -30 and window shadow -50.
            dialogs.Shadow = Build.Blocker(Build.Sprite("DialogShadow", dialogs.transform, "black_half", 0, 0, false).gameObject, -30);

            Build.Set(manager, "uiBlocker", Build.Blocker(Build.Go("UIBlocker", guiRoot, 0, 0, false), -10));
            Build.Set(manager, "shadowScene", Build.Sprite("Shadow", guiRoot, "black", 0, 0, false));
            // The window manager is built last because it needs both the GameGUIManager and the
            // TestTimer made above.
            manager.windowManager = Windows(guiRoot, manager, testTimer);
            return dialogs;
        }

        /// <summary>
        /// Six task rows. The three arrays are parallel: index i holds the text, icon and finish
        /// effect of the child "Task(i+1)". Each icon sits 30 units left of its text.
        /// </summary>
        private static void Tasks(Transform parent)
        {
            TasksPanel tasks = Build.Go("TasksPanel", parent, 0, 0).AddComponent<TasksPanel>();
            tasks.taskIconsAtlas = Build.Atlas("tasks");
            tasks.tasks = new tk2dTextMesh[6];
            tasks.tasksIcons = new tk2dBaseSprite[6];
            tasks.tasksEndEffect = new ParticleSystem[6];
            // The loop bound is the literal 6, matching the array sizes above, so changing the row
            // count means changing all four numbers.
            for (int i = 0; i < 6; i++)
            {
                GameObject task = Build.Go("Task" + (i + 1), tasks.transform);
                tasks.tasks[i] = Build.Text("Text", task.transform);
                tasks.tasksIcons[i] = Build.Sprite("Icon", task.transform, "task_icon", -30, 0);
                tasks.tasksEndEffect[i] = Build.Particles("EndEffect", task.transform, 1f, false);
            }
        }

        /// <summary>
        /// One boost button per BoostType in the array, 110 apart: MovementSpeed at 0, FreezeTime
        /// at 110 and WorkSpeed at 220, all inside a panel at x = -500.
        /// </summary>
        private static void Boosts(Transform parent)
        {
            BoostsPanel panel = Build.Go("BoostsPanel", parent, -500, 0).AddComponent<BoostsPanel>();
            var items = new List<UIBoostItem>();
            BoostsManager.BoostType[] types = { BoostsManager.BoostType.MovementSpeed, BoostsManager.BoostType.FreezeTime, BoostsManager.BoostType.WorkSpeed };
            for (int i = 0; i < types.Length; i++)
            {
                // The enum is turned into text by concatenation, so the object is named, for
                // example, "BoostMovementSpeed". The sprites below follow the same pattern:
                // "boost_MovementSpeed", "boost_MovementSpeed_fill".
                GameObject go = Build.Go("Boost" + types[i], panel.transform, i * 110, 0);
                UIBoostItem item = go.AddComponent<UIBoostItem>();
                item.boostType = types[i];
                item.sprite_background = Build.Sprite("Background", go.transform, "boost_" + types[i]);
                // The foreground is a tk2dFilledSprite, built on its own child object from the
                // "ui" atlas.
                item.sprite_foreground = tk2dBaseSprite.AddComponent<tk2dFilledSprite>(Build.Go("Foreground", go.transform), Build.Atlas("ui"), "boost_" + types[i] + "_fill");
                item.sprite_active = Build.Sprite("Active", go.transform, "boost_active");
                item.sprite_coolDownLine = Build.Sprite("CooldownLine", go.transform, "boost_cooldown_line", 0, 0, false);
                item.workTimeProgressBar = Build.Sprite("WorkTime", go.transform, "boost_work_time").gameObject.AddComponent<tk2dUIProgressBar>();
                // Build.Item wires clicks to the item's OnClick. A ButtonSound is then added to
                // the object it returns.
                Build.Item(go, item, "OnClick").gameObject.AddComponent<ButtonSound>();
                items.Add(item);
            }
            // The list is passed by name to the panel's "boostItems" member, in the same order as
            // the types array.
            Build.Set(panel, "boostItems", items);
        }

        /// <summary>
        /// Builds the level timer: the level number, a background bar, a filled sprite for the time
        /// left, a hide effect and the stars.
        /// </summary>
        private static void Timer(Transform parent)
        {
            TimerPanel timer = Build.Go("TimerPanel", parent).AddComponent<TimerPanel>();
            timer.levelNumber = Build.Text("LevelNumber", timer.transform, "", 0, 30);
            timer.timeProgressFiller = Build.Sprite("TimeBar", timer.transform, "timer_back", 0, 0).gameObject;
            timer.TimeProgresFill = tk2dBaseSprite.AddComponent<tk2dFilledSprite>(Build.Go("TimeFill", timer.transform), Build.Atlas("ui"), "timer_fill");
            timer.hideEffect = Build.Particles("HideEffect", timer.transform, 0.5f, false);
            // There is one star per Player.MAX_STARS. Star i is at x = 100 - i*60, so stars 1, 2
            // and 3 would be at 100, 40 and -20, running leftward.
            timer.stars = new GameObject[Player.MAX_STARS];
            timer.starsAnims = new Animation[Player.MAX_STARS];
            for (int i = 0; i < Player.MAX_STARS; i++)
            {
                timer.stars[i] = Build.Sprite("Star" + (i + 1), timer.transform, "timer_star", 100 - i * 60, -30).gameObject;
                // Each star carries its own "star_alert" animation, indexed like the stars array.
                timer.starsAnims[i] = Build.Anim(timer.stars[i], "star_alert", 1f);
            }
        }

        /// <summary>
        /// Builds four info panels for a native layout of 1366×768. Panel n (0 to 3) has n+1 "need"
        /// icons, so InfoPanel1 shows one cost and InfoPanel4 shows four. Each panel has a single
        /// "give" icon.
        /// </summary>
        private static void Info(Transform parent)
        {
            InfoPanelManager info = Build.Go("InfoPanelManager", parent).AddComponent<InfoPanelManager>();
            info.nativeResolution = new Vector2(1366, 768);
            info.panelsContainer = Build.Go("InfoPanels", info.transform).transform;
            info.panels = new InfoPanel[4];
            for (int n = 0; n < 4; n++)
            {
                // The panels are created with a false flag, unlike most objects in this method.
                InfoPanel panel = Build.Go("InfoPanel" + (n + 1), info.panelsContainer, 0, 0, false).AddComponent<InfoPanel>();
                panel.BaseSize = new Vector2(300, 200);
                // Need values are shown in white when there is enough and in red when there is
                // not.
                panel.enoughColor = Color.white;
                panel.notEnoughColor = Color.red;
                panel.textTitle = Build.Text("Title", panel.transform, "", 0, 55);
                panel.needGroup = Build.Go("Need", panel.transform, 0, 15);
                panel.textNeed = Build.Text("Label", panel.needGroup.transform, "", -100, 0);
                panel.needIcons = new GameIconView[n + 1];
                panel.needValues = new tk2dTextMesh[n + 1];
                // The inclusive bound i <= n gives n+1 icons, matching the array length set just
                // above. The icons are 60 apart, and each value text is a child of its icon, 25 to
                // its right.
                for (int i = 0; i <= n; i++)
                {
                    panel.needIcons[i] = Icon("Icon" + (i + 1), panel.needGroup.transform, i * 60, 0);
                    panel.needValues[i] = Build.Text("Value" + (i + 1), panel.needIcons[i].transform, "", 25, 0);
                }
                panel.giveGroup = Build.Go("Give", panel.transform, 0, -40);
                panel.textGive = Build.Text("Label", panel.giveGroup.transform, "", -100, 0);
                panel.giveIcons = Icon("Icon", panel.giveGroup.transform, 0, 0);
                panel.giveValues = Build.Text("Value", panel.giveIcons.transform, "", 25, 0);
                info.panels[n] = panel;
            }
        }

        /// <summary>
        /// Makes a GameIconView on a new object with the "icons" atlas. GamePrefabs.ResourceEffect
        /// uses it as well. The sprite is read with GetComponent from the new object rather than
        /// added here.
        /// </summary>
        public static GameIconView Icon(string name, Transform parent, float x, float y)
        {
            GameObject go = Build.Go(name, parent, x, y);
            GameIconView icon = go.AddComponent<GameIconView>();
            icon.iconsAtlas = Build.Atlas("icons");
            icon.iconSprite = go.GetComponent<tk2dSprite>();
            return icon;
        }

        /// <summary>
        /// Builds the action hints under a 1366×768 native layout. There is a "no way" panel, a "no
        /// well" panel and eight "no resources" panels, and every one of them starts inactive.
        /// </summary>
        private static void Actions(Transform parent)
        {
            ActionPanelsManager actions = Build.Go("ActionPanelsManager", parent).AddComponent<ActionPanelsManager>();
            actions.NativeResolution = new Vector2(1366, 768);
            actions.panelsContainer = Build.Go("ActionPanels", actions.transform);
            Transform container = actions.panelsContainer.transform;
            actions.noWayPanel = Build.Label("NoWayPanel", container, "game_hnt_no_way").gameObject;
            actions.noWellPanel = Build.Label("NoWellPanel", container, "game_hnt_no_well").gameObject;
            foreach (GameObject panel in new[] { actions.noWayPanel, actions.noWellPanel })
            {
                // PanelSize is added before the panel is deactivated. The two fixed hints are
                // 300×100 and the resource hints are 300×120.
                panel.AddComponent<PanelSize>().BaseSize = new Vector2(300, 100);
                panel.SetActive(false);
            }
            actions.noResourcesPanels = new NoResourcesPanel[8];
            // Panel n lists n+1 missing resources, from one in NoResourcesPanel1 to eight in
            // NoResourcesPanel8. Its icons sit on a row at y = -40, 60 apart.
            for (int n = 0; n < 8; n++)
            {
                GameObject go = Build.Label("NoResourcesPanel" + (n + 1), container, "game_hnt_no_resources").gameObject;
                go.AddComponent<PanelSize>().BaseSize = new Vector2(300, 120);
                NoResourcesPanel panel = go.AddComponent<NoResourcesPanel>();
                panel.icon = new GameIconView[n + 1];
                panel.textValue = new tk2dTextMesh[n + 1];
                for (int i = 0; i <= n; i++)
                {
                    panel.icon[i] = Icon("Icon" + (i + 1), go.transform, i * 60, -40);
                    panel.textValue[i] = Build.Text("Value" + (i + 1), panel.icon[i].transform, "", 25, 0);
                }
                go.SetActive(false);
                actions.noResourcesPanels[n] = panel;
            }
            // The work panel is parented to the ActionPanelsManager itself, not to the panels
            // container. Its timer text is passed by name to WorkPanel's "timerLabel".
            GameObject work = Build.Sprite("WorkPanel", actions.transform, "work_panel", 0, 0, false).gameObject;
            Build.Set(work.AddComponent<WorkPanel>(), "timerLabel", Build.Text("Time", work.transform));
            actions.workPanel = work;
        }

        /// <summary>
        /// Builds the window layer: a wqWindowManager, with a wqSingleWindowManager pointing at it,
        /// then the start, message, pause and finish windows and the shared windows from
        /// Play.Windows. It returns the manager that Gui stores on GameGUIManager.
        /// </summary>
        private static wqWindowManager Windows(Transform parent, GameGUIManager gui, TestTimer testTimer)
        {
            GameObject windows = Build.Go("Windows", parent);
            wqWindowManager wm = windows.AddComponent<wqWindowManager>();
            windows.AddComponent<wqSingleWindowManager>().wndManager = wm;
            wm.shadow = Build.Blocker(Build.Sprite("WindowShadow", windows.transform, "black_half", 0, 0, false).gameObject, -50);
            Play.Windows w = new Play.Windows(windows.transform);

            // The start panel and the start message get null as their second argument, where the
            // pause and finish panels get a header text key.
            StartPanel start = w.Panel<StartPanel>("StartPanel", null);
            start.textTitle = Build.Text("Title", start.transform, "", 0, 250);
            start.startLevelText = Build.Text("StartText", start.transform, "", 0, 180);
            start.startPicturesAtlas = Build.Atlas("start_pictures");
            start.startPictureSprite = Build.Sprite("Picture", start.transform, "sp_world01", -250, 0);
            start.tasks = new tk2dTextMesh[6];
            for (int i = 0; i < 6; i++)
            {
                // The six task rows run 40 apart from y = 100 down to y = -100, at x = 100.
                start.tasks[i] = Build.Text("Text", Build.Go("Task" + (i + 1), start.transform, 100, 100 - i * 40).transform);
            }
            Build.Button("OK", start.transform, start, "OnButtonOk_Click", 0, -250, "start_btn_ok");

            StartMessage message = w.Panel<StartMessage>("StartMessage", null);
            Build.Label("Text", message.transform, "start_msg_txt", 0, 40);
            // The start message shares the GUI's TestTimer through this field.
            message.Timer = testTimer;
            Build.Button("OK", message.transform, message, "OnButtonOk_Click", 0, -80, "btn_ok");

            PausePanel pause = w.Panel<PausePanel>("PausePanel", "pause_txt_header");
            // The five pause buttons are stacked 70 apart, from 120 for Continue to -160 for Menu.
            // Each is wired by method name to a PausePanel handler.
            Build.Button("Continue", pause.transform, pause, "OnButtonContinue_Click", 0, 120, "pause_btn_continue");
            Build.Button("Restart", pause.transform, pause, "OnButtonRestart_Click", 0, 50, "pause_btn_restart");
            Build.Button("Settings", pause.transform, pause, "OnButtonSettings_Clicked", 0, -20, "pause_btn_settings");
            Build.Button("Map", pause.transform, pause, "OnButtonMap_Clicked", 0, -90, "pause_btn_map");
            Build.Button("Menu", pause.transform, pause, "OnButtonMenu_Clicked", 0, -160, "pause_btn_menu");

            FinishPanel finish = w.Panel<FinishPanel>("FinishPanel", "finish_txt_header");
            finish.stars = new GameObject[Player.MAX_STARS];
            for (int i = 0; i < Player.MAX_STARS; i++)
            {
                // The finish stars are laid out left to right at x = -100 + i*100, so star 1 is at
                // -100 and star 2 at 0. They are created with a false flag.
                finish.stars[i] = Build.Sprite("Star" + (i + 1), finish.transform, "finish_star", -100 + i * 100, 150, false).gameObject;
            }
            finish.trophiesGroup = Build.Go("Trophies", finish.transform, 0, 0);
            Build.Label("Label", finish.trophiesGroup.transform, "finish_txt_trophies", 0, 80);
            finish.trophies = new AchievementElement[3];
            for (int i = 0; i < 3; i++)
            {
                // Three trophy slots at x = -160, 0 and 160. Each starts as Expert5.
                finish.trophies[i] = Play.Windows.Trophy("Trophy" + (i + 1), finish.trophiesGroup.transform, AchievementType.Expert5, -160 + i * 160, 0, 1f);
            }
            finish.buttonGroupNormal = Build.Go("Normal", finish.transform, 0, -200);
            finish.buttonGroupExpert = Build.Go("Expert", finish.transform, 0, -200);
            // The Normal and Expert groups are placed at the same point, (0, -200), and get
            // identical Continue and Restart buttons wired to the same FinishPanel handlers.
            foreach (GameObject group in new[] { finish.buttonGroupNormal, finish.buttonGroupExpert })
            {
                Build.Button("Continue", group.transform, finish, "OnButtonContinue_Click", -120, 0, "finish_btn_continue");
                Build.Button("Restart", group.transform, finish, "OnButtonRestart_Click", 120, 0, "finish_btn_restart");
            }

            // Settings gets the window manager and Mode gets the GUI manager. The other three
            // shared windows take no arguments here.
            w.Settings(wm);
            w.Mode(gui);
            w.Credits();
            w.Confirm();
            w.Message();
            return wm;
        }
    }
}
