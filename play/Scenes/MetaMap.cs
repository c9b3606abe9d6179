// The MetaMap scene: the main map (levels 1..100) and the bonus map (levels 1..10) with a
// MapLevelButton spot per level, decorations that animate once their level is open, the bottom
// panel with its buttons, the hidden buy/restore buttons and their loading overlay, the
// rate-window check and, under the window manager, the windows the map opens.
using TimeManagerEngine;
using UnityEngine;

namespace Play
{
    /// <summary>
    /// Builds the level map scene and its windows.
    /// </summary>
    public static class MetaMapScene
    {
        /// <summary>
        /// Both maps, the decorations and the bottom panel are built before the overlays and
        /// windows. The manager's named fields are set by string through Build.Set.
        /// </summary>
        public static void Create()
        {
            Globals.Ensure();
            Globals.Camera();

            GameObject root = Build.Go("MetaMap");
            MetaMapManager manager = root.AddComponent<MetaMapManager>();
            Build.Sprite("Background", root.transform, "bg_map");

            // The main map starts active and the bonus map inactive.
            manager.MainMap = Map("MainMap", root.transform, LevelsModeEnum.mainLevels, Player.MAX_LEVEL, true);
            manager.BonuseMap = Map("BonuseMap", root.transform, LevelsModeEnum.bonusLevels, Player.MAX_LEVEL_BONUS, false);
            Transform decorations = Build.Go("Decorations", root.transform).transform;
            // The decorations are tied to levels 1, 15, 50 and 100.
            Decoration("Mill", decorations, 1, -500, 250);
            Decoration("Waterfall", decorations, 15, 300, 200);
            Decoration("Castle", decorations, 50, 450, -50);
            Decoration("Dragon", decorations, 100, -450, -250);

            GameObject panel = Build.Go("BottomPanel", root.transform, 0, -330);
            // Both clips are 0.5 long, and the Animation that Build.Anim leaves on the panel is
            // handed to the manager.
            Build.Anim(panel, "bottom_panel_show", 0.5f, "bottom_panel_hide", 0.5f);
            Build.Set(manager, "bottomPanelAnim", panel.GetComponent<Animation>());
            Build.Button("Menu", panel.transform, manager, "MoveToMainMenu", -500, 0, "map_btn_menu");
            Build.Button("Settings", panel.transform, manager, "OpenSettingsPanel", -350, 0, "title_btn_settings");
            GameObject trophies = Build.Button("Trophies", panel.transform, manager, "OpenAchievementsPanel", -200, 0, "title_btn_trophies").gameObject;
            trophies.AddComponent<CheckBuildProperties>().PropertiesType = CheckBuildProperties.PropertiesTypeEnum.Trophies;
            Build.Set(manager, "trophyButton", trophies);
            GameObject switchMap = Build.Button("SwitchMap", panel.transform, manager, "SwitchMaps", 0, 0, "map_btn_switch").gameObject;
            switchMap.AddComponent<CheckBuildProperties>().PropertiesType = CheckBuildProperties.PropertiesTypeEnum.BonuseLevels;
            manager.m_BuyButton = Build.SpriteButton("Buy", panel.transform, manager, "OnButtonBuy_Clicked", 200, 0, "map_btn_buy");
            // This needs a child named Label under the SpriteButton; without one, Find returns
            // null and GetComponent fails.
            manager.m_BuyButtonLabel = manager.m_BuyButton.transform.Find("Label").GetComponent<tk2dTextMesh>();
            manager.m_RestoreButton = Build.SpriteButton("Restore", panel.transform, manager, "OnButtonRestore_Clicked", 350, 0, "map_btn_restore");
            manager.m_RestoreButtonLabel = manager.m_RestoreButton.transform.Find("Label").GetComponent<tk2dTextMesh>();
            Build.Button("Play", panel.transform, manager, "MoveToGame", 500, 0, "map_btn_play");

            // The loading shadow, the spinner and the scene shadow all start inactive.
            manager.m_ShadowBack = Build.Sprite("LoadingShadow", root.transform, "black", 0, 0, false);
            manager.m_SpriteAnim = Build.Sprite("LoadingSpinner", root.transform, "loading", 0, 0, false);
            Build.Set(manager, "shadowScene", Build.Sprite("Shadow", root.transform, "black", 0, 0, false));
            manager.windowManager = Windows(root.transform);
            Build.Go("RatePanelController", root.transform).AddComponent<RatePanelController>();
        }

        // A map with a spot per level, laid out in rows of ten along a road.
        private static GameObject Map(string name, Transform parent, LevelsModeEnum type, int levels, bool active)
        {
            // A spot's column is (n-1)%10 at 130 apart from x -585, and its row is (n-1)/10 at 58
            // apart down from y 270. For example, n = 23 lands at (-325, 154).
            GameObject map = Build.Go(name, parent, 0, 0, active);
            string prefix = type == LevelsModeEnum.mainLevels ? "Level" : "Bonus";
            for (int n = 1; n <= levels; n++)
            {
                GameObject go = Build.Go(prefix + n, map.transform, -585 + (n - 1) % 10 * 130, 270 - (n - 1) / 10 * 58);
                MapLevelButton spot = go.AddComponent<MapLevelButton>();
                spot.levelNum = n;
                spot.LevelType = type;
                spot.mapButtonAtlas = Build.Atlas("map");
                // The renderer is read from the object only after this sprite is added. The
                // collider is read only after Build.Item, so moving either lookup earlier changes
                // what it finds.
                spot.buttonSprite = tk2dBaseSprite.AddComponent<tk2dSprite>(go, spot.mapButtonAtlas, "spot_1");
                spot.btnRenderer = go.GetComponent<Renderer>();
                Build.Item(go, null, null).gameObject.AddComponent<ButtonSound>();
                spot.btnCollider = go.GetComponent<BoxCollider>();
                spot.road = Build.Sprite("Road", go.transform, "road", 65, 0).gameObject;
                spot.flag = Build.Sprite("Flag", go.transform, "flag", 0, 40, false).gameObject;
                spot.starsGroup = Build.Go("Stars", go.transform, 0, -30, false);
                spot.stars = new GameObject[Player.MAX_STARS];
                // Stars are 25 apart from x -25, so three stars sit at -25, 0 and 25 inside the
                // inactive Stars group.
                for (int i = 0; i < Player.MAX_STARS; i++)
                {
                    spot.stars[i] = Build.Sprite("Star" + (i + 1), spot.starsGroup.transform, "star", -25 + i * 25, 0).gameObject;
                }
                spot.LevelNumber = Build.Text("Number", go.transform, n.ToString());
            }
            return map;
        }

        // A decoration that starts its loop once its level is open.
        private static void Decoration(string name, Transform parent, int level, float x, float y)
        {
            // The picture sprite is env_ plus the lowercased name and starts inactive. The looped
            // idle clip is the lowercased name plus _idle and lasts 2.
            GameObject go = Build.Go(name, parent, x, y);
            MapEnvironmentObject env = go.AddComponent<MapEnvironmentObject>();
            env.levelNum = level;
            env.envObject = Build.Sprite("Picture", go.transform, "env_" + name.ToLower(), 0, 0, false).gameObject;
            env.anim = Build.Anim(go, name.ToLower() + "_idle", 2f);
            env.anim.clip.loop = true;
        }

        /// <summary>
        /// The map reuses only the shared Windows panels, without the menu's player, extras, music
        /// and art panels, and adds a RateTheGame panel with three buttons.
        /// </summary>
        private static wqWindowManager Windows(Transform parent)
        {
            GameObject windows = Build.Go("Windows", parent);
            wqWindowManager wm = windows.AddComponent<wqWindowManager>();
            windows.AddComponent<wqSingleWindowManager>().wndManager = wm;
            wm.shadow = Build.Blocker(Build.Sprite("WindowShadow", windows.transform, "black_half", 0, 0, false).gameObject, -50);
            Windows w = new Windows(windows.transform);
            w.Settings(wm);
            // The map has no GameGUIManager either, so null is passed.
            w.Mode(null);
            w.Credits();
            w.Achievements();
            w.Message();
            w.Confirm();
            RateTheGame rate = w.Panel<RateTheGame>("RateTheGame", "rate_txt_header");
            Build.Label("Body", rate.transform, "rate_txt_body", 0, 60);
            Build.Button("Now", rate.transform, rate, "OnBtnNowClick", -250, -150, "rate_btn_now");
            Build.Button("Later", rate.transform, rate, "OnBtnLaterClick", 0, -150, "rate_btn_later");
            Build.Button("NotNow", rate.transform, rate, "OnBtnNotNowClick", 250, -150, "rate_btn_not_now");
            return wm;
        }
    }
}
