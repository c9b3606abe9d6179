// The MainMenu scene: the menu with its buttons, the welcome label, logo, copyright and links, and
// under the window manager every window the menu opens.
using System.Collections.Generic;
using TimeManagerEngine;
using UnityEngine;
using UnityEngine.Events;

namespace Play
{
    /// <summary>
    /// Builds the main menu scene and its windows.
    /// </summary>
    public static class MainMenuScene
    {
        /// <summary>
        /// Globals come first, then the camera. The window manager and the Build.Set links to the
        /// manager are done last, once every object they refer to exists.
        /// </summary>
        public static void Create()
        {
            Globals.Ensure();
            Globals.Camera();

            GameObject root = Build.Go("MainMenu");
            MainMenuManager manager = root.AddComponent<MainMenuManager>();
            Build.Sprite("Background", root.transform, "bg_main_menu");

            // Title and menu, laid out by the screen's aspect.
            MenuBGController bg = Build.Go("MenuBG", root.transform).AddComponent<MenuBGController>();
            // Both title variants are created here, and MenuBGController is given both.
            bg.Title34 = Build.Sprite("Title34", root.transform, "title_4_3").gameObject;
            bg.Title169 = Build.Sprite("Title169", root.transform, "title_16_9").gameObject;
            // The panel sits at (670, 143). Its five buttons are 75 apart, from Play at y 150 down
            // to Exit at y -150.
            GameObject menu = Build.Go("MenuPanel", root.transform, 670, 143);
            bg.MenuPanel = menu.transform;
            Build.Button("Play", menu.transform, manager, "MoveToMap", 0, 150, "title_btn_play");
            GameObject profiles = Build.Button("Profiles", menu.transform, manager, "OpenPlayerPanel", 0, 75, "title_btn_profiles").gameObject;
            Build.Button("Settings", menu.transform, manager, "OpenSettingsPanel", 0, 0, "title_btn_settings");
            GameObject trophies = Build.Button("Trophies", menu.transform, manager, "OpenAchievementsPanel", 0, -75, "title_btn_trophies").gameObject;
            // The Trophies button gets a CheckBuildProperties component of type Trophies. Extras
            // below gets one of type ExstrasPanel.
            trophies.AddComponent<CheckBuildProperties>().PropertiesType = CheckBuildProperties.PropertiesTypeEnum.Trophies;
            GameObject exit = Build.Button("Exit", menu.transform, manager, "OnButtonQuit_Click", 0, -150, "title_btn_exit").gameObject;
            // Extras is parented to the root rather than the menu panel. It is also handed to the
            // background controller as ExtrasBtn.
            GameObject extras = Build.Button("Extras", root.transform, manager, "OnBtnExtrasClick", 470, -150, "title_btn_extras").gameObject;
            extras.AddComponent<CheckBuildProperties>().PropertiesType = CheckBuildProperties.PropertiesTypeEnum.ExstrasPanel;
            bg.ExtrasBtn = extras.transform;

            GameObject welcome = Build.Go("Welcome", root.transform, -600, 330);
            Build.Label("Greeting", welcome.transform, "title_txt_welcome");
            // The player name starts as an empty text. WelcomeLabel holds it, 200 to the right of
            // the greeting.
            welcome.AddComponent<WelcomeLabel>().label = Build.Text("PlayerName", welcome.transform, "", 200, 0);
            GameObject gameName = Build.Label("GameName", root.transform, "game_name", 0, 300).gameObject;

            LogoLoader logo = Build.Go("Logo", root.transform, 0, 250).AddComponent<LogoLoader>();
            // The logo has a MeshRenderer on its own object and a SpriteRenderer on a child, and
            // LogoLoader is given both.
            logo.logoRender = logo.gameObject.AddComponent<MeshRenderer>();
            logo.logo2Render = Build.Go("Logo2", logo.transform).AddComponent<SpriteRenderer>();
            tk2dTextMesh copyright = Build.Text("Copyright", root.transform, "", 0, -360);
            copyright.gameObject.AddComponent<CopyrightText>().copyrightText = copyright;

            GameObject mpc = Build.Go("MPCButton", root.transform, -600, -300);
            MPCbutton mpcButton = mpc.AddComponent<MPCbutton>();
            mpcButton.buttonMaterial = new Material();
            mpcButton.buttonTransform = Build.Go("Quad", mpc.transform).transform;
            mpcButton.buttonTransform.gameObject.AddComponent<MeshRenderer>().sharedMaterial = mpcButton.buttonMaterial;
            mpcButton.buttonCollider = mpc.AddComponent<BoxCollider>();
            // The item is given neither a target nor a handler.
            Build.Item(mpc, null, null);
            // The button has no target, so its sendMessageTarget is pointed at its own object,
            // letting OnBtnClick reach OurGameButtton.
            OurGameButtton ourGames = Build.Button("OurGames", root.transform, null, "OnBtnClick", 600, -300, "title_btn_our_games").gameObject.AddComponent<OurGameButtton>();
            ourGames.GetComponent<tk2dUIItem>().sendMessageTarget = ourGames.gameObject;

            // The shadow starts inactive and is linked to the manager below as shadowScene.
            tk2dSprite shadow = Build.Sprite("Shadow", root.transform, "black", 0, 0, false);

            // The manager's fields are set by name through Build.Set, so each string must match a
            // member of MainMenuManager.
            manager.windowManager = Windows(root.transform);
            Build.Set(manager, "shadowScene", shadow);
            Build.Set(manager, "exitButton", exit);
            Build.Set(manager, "trophyButton", trophies);
            Build.Set(manager, "welcomeLabel", welcome);
            Build.Set(manager, "profilesButton", profiles);
            Build.Set(manager, "gameNameText", gameName);
        }

        /// <summary>
        /// wqSingleWindowManager is linked to the same wqWindowManager. The window shadow goes
        /// through Build.Blocker with -50, and each panel becomes a child in the order the calls
        /// below are made.
        /// </summary>
        private static wqWindowManager Windows(Transform parent)
        {
            GameObject windows = Build.Go("Windows", parent);
            wqWindowManager wm = windows.AddComponent<wqWindowManager>();
            windows.AddComponent<wqSingleWindowManager>().wndManager = wm;
            wm.shadow = Build.Blocker(Build.Sprite("WindowShadow", windows.transform, "black_half", 0, 0, false).gameObject, -50);
            Windows w = new Windows(windows.transform);
            PlayersPanel(w);
            NewPlayerPanel(w);
            w.Message();
            w.Confirm();
            w.Settings(wm);
            w.Credits();
            // The menu has no GameGUIManager, so the mode panel's UIManager stays null.
            w.Mode(null);
            w.Achievements();
            ExtrasPanel(w);
            MusicPanel(w);
            ArtPanel(w);
            return wm;
        }

        private static void PlayersPanel(Windows w)
        {
            // There is one row per Player.MAX_IDS, 70 apart from y 120 down (120, 50, -20, …).
            // Each row has a ButtonSound item and a Border sprite child, and its index in both
            // lists is the same.
            PlayersPanel panel = w.Panel<PlayersPanel>("PlayersPanel", "profiles_txt_header");
            panel.playersElements = new List<tk2dTextMesh>();
            panel.elementsBorders = new List<GameObject>();
            for (int i = 0; i < Player.MAX_IDS; i++)
            {
                tk2dTextMesh element = Build.Text("Player" + (i + 1), panel.transform, "", 0, 120 - i * 70);
                Build.Item(element.gameObject, panel, "OnPlayerElement_Clicked").gameObject.AddComponent<ButtonSound>();
                panel.playersElements.Add(element);
                panel.elementsBorders.Add(Build.Sprite("Border", element.transform, "player_border").gameObject);
            }
            // New and Delete are built as SpriteButtons and stored on the panel by name. OK is a
            // plain button and is not stored.
            Build.Set(panel, "buttonNew", Build.SpriteButton("New", panel.transform, panel, "OnButtonCreate_Clicked", -200, -150, "profiles_btn_new"));
            Build.Set(panel, "buttonDelete", Build.SpriteButton("Delete", panel.transform, panel, "OnButtonDelete_Clicked", 0, -150, "profiles_btn_delete"));
            Build.Button("OK", panel.transform, panel, "OnButtonOk_Clicked", 200, -150, "btn_ok");
        }

        private static void NewPlayerPanel(Windows w)
        {
            NewPlayerPanel panel = w.Panel<NewPlayerPanel>("NewPlayerPanel", "profiles_txt_header_new");
            // The text field is stored as nameInput by name, and Cancel is stored as cancelButton.
            Build.Set(panel, "nameInput", Build.TextField("NameInput", panel.transform, 0, 40));
            Build.Button("OK", panel.transform, panel, "OnButtonOk_Clicked", -100, -100, "btn_ok");
            Build.Set(panel, "cancelButton", Build.SpriteButton("Cancel", panel.transform, panel, "OnButtonCancel_Clicked", 100, -100, "btn_cancel"));
        }

        private static void ExtrasPanel(Windows w)
        {
            ExtrasPanel panel = w.Panel<ExtrasPanel>("ExtrasPanel", "extras_txt_header");
            Build.Button("Music", panel.transform, panel, "OnMusicBtnClick", 0, 60, "extras_btn_music");
            Build.Button("Art", panel.transform, panel, "OnArtBtnClick", 0, -20, "extras_btn_art");
            Build.Button("Close", panel.transform, panel, "OnCloseBtnClick", 0, -120, "btn_back");
        }

        private static void MusicPanel(Windows w)
        {
            MusicPanel panel = w.Panel<MusicPanel>("MusicPanel", "extras_txt_music");
            // The array is sized by Globals.Music, so adding a music id adds a song button. Each
            // song's ID is its index in that array.
            panel.ExtrasSongArr = new ExtrasSong[Globals.Music.Length];
            for (int i = 0; i < Globals.Music.Length; i++)
            {
                // Songs are spaced 70 apart from y 100, so five songs sit at 100, 30, -40, -110
                // and -180, with Back at -200.
                tk2dUIItem button = Build.Button("Song" + (i + 1), panel.transform, null, "OnBtnSongClick", 0, 100 - i * 70, "extras_song_" + (i + 1));
                ExtrasSong song = button.gameObject.AddComponent<ExtrasSong>();
                // The button has no target, so messages are sent to the song's own object, where
                // ExtrasSong receives OnBtnSongClick.
                button.sendMessageTarget = song.gameObject;
                song.ID = i;
                song.SougBtnIcon = Build.Sprite("Icon", song.transform, "play", -150, 0);
                panel.ExtrasSongArr[i] = song;
            }
            Build.Button("Back", panel.transform, panel, "OnBackBtnClick", 0, -200, "btn_back");
        }

        private static void ArtPanel(Windows w)
        {
            ArtPanel panel = w.Panel<ArtPanel>("ArtPanel", "extras_txt_art");
            // There are five sketches, sketch_1 to sketch_5. All start inactive, stacked at the
            // origin.
            panel.SketchesArr = new Sketche[5];
            for (int i = 0; i < panel.SketchesArr.Length; i++)
            {
                panel.SketchesArr[i] = Build.Sprite("Sketch" + (i + 1), panel.transform, "sketch_" + (i + 1), 0, 0, false).gameObject.AddComponent<Sketche>();
            }
            // Left and Right are called without a sprite name.
            Build.Button("Left", panel.transform, panel, "OnLeftArrowClick", -400, 0);
            Build.Button("Right", panel.transform, panel, "OnRightArrowClick", 400, 0);
            Build.Button("Back", panel.transform, panel, "OnBackBtnClick", 0, -300, "btn_back");
        }
    }

    // The windows the menu, the map and a level share, each made inactive under the window manager.
    public class Windows
    {
        /// <summary>
        /// Every panel made through this instance goes under this transform.
        /// </summary>
        private readonly Transform parent;

        public Windows(Transform parent)
        {
            this.parent = parent;
        }

        /// <summary>
        /// Each panel starts inactive at z -60 with a frame sprite. It gets a header 250 above only
        /// when titleId is not null. The component is added last, after its children exist.
        /// </summary>
        public T Panel<T>(string name, string titleId) where T : wqWindowCustomClip
        {
            GameObject go = Build.Go(name, parent, 0, 0, false);
            go.transform.localPosition = new Vector3(0, 0, -60);
            Build.Sprite("Frame", go.transform, "panel_back");
            if (titleId != null) Build.Label("Header", go.transform, titleId, 0, 250);
            return go.AddComponent<T>();
        }

        public MessagePanel Message()
        {
            // There is no header here; the title and body are empty texts stored on the panel by
            // name.
            MessagePanel panel = Panel<MessagePanel>("MessagePanel", null);
            Build.Set(panel, "textTitle", Build.Text("Title", panel.transform, "", 0, 150));
            Build.Set(panel, "textBody", Build.Text("Body", panel.transform, "", 0, 40));
            Build.Button("OK", panel.transform, panel, "OnButtonClick_Ok", 0, -120, "btn_ok");
            return panel;
        }

        public ConfirmPanel Confirm()
        {
            ConfirmPanel panel = Panel<ConfirmPanel>("ConfirmPanel", null);
            Build.Set(panel, "textTitle", Build.Text("Title", panel.transform, "", 0, 150));
            Build.Set(panel, "textBody", Build.Text("Body", panel.transform, "", 0, 40));
            Build.Button("Yes", panel.transform, panel, "OnButtonClick_Yes", -120, -120, "btn_yes");
            Build.Button("No", panel.transform, panel, "OnButtonClick_No", 120, -120, "btn_no");
            return panel;
        }

        public SettingsPanel Settings(wqWindowManager wm)
        {
            SettingsPanel panel = Panel<SettingsPanel>("SettingsPanel", "settings_txt_header");
            Build.Label("SoundLabel", panel.transform, "settings_txt_sound", -300, 150);
            panel.soundButton = Build.SpriteButton("SoundButton", panel.transform, panel, "OnButtonSound_Clicked", -200, 150);
            panel.soundSlider = Build.Slider("SoundSlider", panel.transform, panel, "OnSliderSound_ValueChanged", 50, 150);
            panel.SoundLight = Build.Sprite("SoundLight", panel.transform, "light_on", 250, 150);
            Build.Label("MusicLabel", panel.transform, "settings_txt_music", -300, 80);
            panel.musicButton = Build.SpriteButton("MusicButton", panel.transform, panel, "OnButtonMusic_Clicked", -200, 80);
            panel.musicSlider = Build.Slider("MusicSlider", panel.transform, panel, "OnSliderMusic_ValueChanged", 50, 80);
            panel.MusicLight = Build.Sprite("MusicLight", panel.transform, "light_on", 250, 80);
            Build.Label("FullscreenLabel", panel.transform, "settings_txt_fullscreen", -200, 10);
            panel.fullScreenToggle = Build.Toggle("Fullscreen", panel.transform, panel, "OnToggleFullscreen_Toggle", 100, 10);
            Build.Label("CursorLabel", panel.transform, "settings_txt_cursor", -200, -60);
            panel.systemCursorToggle = Build.Toggle("SystemCursor", panel.transform, panel, "OnToggleSystemCursor_Changed", 100, -60);
            // The event calls ChangeWndTo on the window manager with "CreditsPanel", the name
            // Credits gives its panel. Renaming either breaks the link.
            panel.m_ShowCreditsEvent = new UnityEvent();
            panel.m_ShowCreditsEvent.AddPersistentListener(wm, "ChangeWndTo", "CreditsPanel");
            Build.Button("Credits", panel.transform, panel, "OnButtonCredits_Clicked", -200, -140, "settings_btn_credits");
            Build.Button("Mode", panel.transform, panel, "OnButtonMode_Clicked", 200, -140, "settings_btn_mode");
            Build.Button("OK", panel.transform, panel, "OnButtonOk_Clicked", -120, -220, "btn_ok");
            Build.Button("Decline", panel.transform, panel, "OnButtonDecline_Clicked", 120, -220, "btn_cancel");
            return panel;
        }

        public CreditsPanel Credits()
        {
            CreditsPanel panel = Panel<CreditsPanel>("CreditsPanel", "credits_txt_header");
            Build.Label("Credits", panel.transform, "credits_txt_body", 0, 80);
            UnityEngine.UI.Text text = Build.Go("Copyright", panel.transform, 0, -60).AddComponent<UnityEngine.UI.Text>();
            text.gameObject.AddComponent<CreditsCopyright>().ThisText = text;
            Build.Button("OK", panel.transform, panel, "OnButtonOk_Clicked", 0, -200, "btn_ok");
            return panel;
        }

        /// <summary>
        /// The menu and the map both pass null for gui, leaving UIManager unset there.
        /// </summary>
        public ModePanel Mode(GameGUIManager gui)
        {
            ModePanel panel = Panel<ModePanel>("ModePanel", "gamemode_txt_header");
            Build.Button("Classic", panel.transform, panel, "OnFlagClassicClick", -150, 50, "gamemode_btn_classic");
            panel.ClassicModeCheckIcon = Build.Sprite("ClassicCheck", panel.transform, "check", -150, -20).gameObject;
            Build.Button("Easy", panel.transform, panel, "OnFlagEasyClick", 150, 50, "gamemode_btn_easy");
            panel.EasyModeCheckIcon = Build.Sprite("EasyCheck", panel.transform, "check", 150, -20).gameObject;
            panel.UIManager = gui;
            Build.Button("OK", panel.transform, panel, "OnBtnOkClick", 0, -150, "btn_ok");
            return panel;
        }

        public AchievementsPanel Achievements()
        {
            AchievementsPanel panel = Panel<AchievementsPanel>("AchievementsPanel", "trophies_txt_header");
            int i = 0;
            // Trophies are laid out 8 per row, 135 apart from x -480, with rows 150 apart from y
            // 170. The first row gets offsetDirection -1 and later rows +1. For example, i = 9
            // lands at (-345, 20) with +1.
            foreach (AchievementType type in System.Enum.GetValues(typeof(AchievementType)))
            {
                Trophy(type.ToString(), panel.transform, type, -480 + (i % 8) * 135, 170 - (i / 8) * 150, i / 8 == 0 ? -1f : 1f);
                i++;
            }
            Description(panel.transform);
            Build.Button("OK", panel.transform, panel, "OnButtonOk_Clicked", 0, -280, "btn_ok");
            return panel;
        }

        /// <summary>
        /// The holder is active while its description sprite starts inactive, with the title at 30
        /// and the body at -20 inside it.
        /// </summary>
        public static AchievementDescription Description(Transform parent)
        {
            GameObject holder = Build.Go("AchievementDescription", parent, 0, 0);
            AchievementDescription description = holder.AddComponent<AchievementDescription>();
            description.panel = Build.Sprite("Description", holder.transform, "description_back", 0, 0, false).gameObject;
            description.titleLabel = Build.Text("Title", description.panel.transform, "", 0, 30);
            description.bodyLabel = Build.Text("Body", description.panel.transform, "", 0, -20);
            return description;
        }

        public static AchievementElement Trophy(string name, Transform parent, AchievementType type, float x, float y, float offsetDirection)
        {
            // The sprite starts as the type name plus _dis from the trophies atlas.
            tk2dSprite sprite = tk2dBaseSprite.AddComponent<tk2dSprite>(Build.Go(name, parent, x, y), Build.Atlas("trophies"), type + "_dis");
            AchievementElement element = sprite.gameObject.AddComponent<AchievementElement>();
            element.type = type;
            element.trophieAtlas = Build.Atlas("trophies");
            element.trophieSprite = sprite;
            element.offsetDirection = offsetDirection;
            // The item has no click handler. Instead it sends OnButtonAchievement_Down on press
            // and OnButtonAchievement_Up on release.
            tk2dUIItem item = Build.Item(sprite.gameObject, element, null);
            item.onDownMessage = "OnButtonAchievement_Down";
            item.onReleaseMessage = "OnButtonAchievement_Up";
            return element;
        }
    }
}
