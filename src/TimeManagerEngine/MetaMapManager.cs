/*
 * Drives the level-map scene: it picks the main or bonus map, fades the scene in and out, runs the
 * full-game purchase and restore flow behind a loading overlay, and hands control to the next
 * scene. Store results arrive through OnGetProductsData, OnGameBought and OnRestorePurchases,
 * which enable the store buttons, unlock levels, save the player and drop the overlay. Changes to
 * level data are broadcast through the OnMapButtonUpdate event so map buttons can refresh.
 * MoveToMainMenu and MoveToGame both leave through FadeOut, which writes Player.I.NextScene and
 * then loads the Loader scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace TimeManagerEngine
{
    /// <summary>
    /// Scene-local singleton; other windows such as UnlockLevelsPanel reach it through
    /// MetaMapManager.I to refresh the map buttons.
    /// </summary>
    public class MetaMapManager : wqLocalSingletonBehaviour<MetaMapManager>
    {
        public wqWindowManager windowManager;

        [SerializeField] private Animation bottomPanelAnim;
        [SerializeField] private tk2dSprite shadowScene;
        [SerializeField] private GameObject trophyButton;
        [Header ("Panel Buttons")]
        public tk2dSpriteButton m_BuyButton;
        public tk2dTextMesh m_BuyButtonLabel;
        public tk2dSpriteButton m_RestoreButton;
        public tk2dTextMesh m_RestoreButtonLabel;
        [Header("Loading Animation")]
        public tk2dSprite m_ShadowBack;
        public tk2dSprite m_SpriteAnim;
        /// <summary>
        /// Label tint while the store buttons are disabled; ActivateButton puts white back when
        /// they are enabled.
        /// </summary>
        public Color m_DisabledColor = new Color(0.5f, 0.5f, 0.5f, 1.0f);

        public GameObject MainMap;
        public GameObject BonuseMap;

        /// <summary>
        /// Each enable hides buy and restore and moves the selection to the highest reachable level
        /// in both the main and the bonus track, so the map opens on the newest level.
        /// </summary>
        void OnEnable()
        {
            m_BuyButton.gameObject.SetActive(false);
            m_RestoreButton.gameObject.SetActive(false);
            
            Player.I.CurrentLevel = Player.I.MaxAvailableLevel;
            Player.I.CurrentLevelBonus = Player.I.MaxAvailableLevelBonus;
            if (!ProjectSettings.I.isTrophiesEnabled)
            {
                trophyButton.SetActive(false);
            }
        }

        void CheckShowRateWindow()
        {
        }

        /// <summary>
        /// Music switches to the main menu theme only when arriving from the comics scene; coming
        /// from any other scene leaves the current music untouched.
        /// </summary>
        private void Start()
        {
            if (AudioManager.PrevScene == AudioManager.SceneForMusicEnum.GameComics) 
                wqGlobalSingletonBehaviour<AudioManager>.I.PlayMusic(AudioClipId.music_main_menu);

            InitMap();
            StartCoroutine(FadeIn());
        }

        public delegate void LevelsDataChanged();
        /// <summary>
        /// Raised by UpdateButtons after purchases, map switches and the cheat key change level
        /// data.
        /// </summary>
        public event LevelsDataChanged OnMapButtonUpdate;

        /// <summary>
        /// Only the bonus case is handled here; in main mode both maps keep whatever active state
        /// they already have.
        /// </summary>
        void InitMap()
        {
            if (Player.I.SelectedLevelsMode == LevelsModeEnum.bonusLevels)
            {
                MainMap.SetActive(false);
                BonuseMap.SetActive(true);
            }

            // The rest only logs the selected mode and the per-level stars of both tracks; it
            // changes no state.
            Debug.Log("Player.I.SelectedLevelsMode  " + Player.I.SelectedLevelsMode
                + "   |    PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].LevelsMode  " + PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].LevelsMode);
            for (int i = 0; i < Player.I.levelStars.Length; i++)
                Debug.Log("CurrentLevel " + i + " : " + Player.I.levelStars[i]);
            for (int i = 0; i < Player.I.levelStarsBonus.Length; i++)
                Debug.Log("CurrentLevel B " + i + " : " + Player.I.levelStarsBonus[i]);
        }

        public void GetProductData( bool _connected )
        {
        }

        /// <summary>
        /// Any successful product query enables both store buttons; the product set itself is not
        /// inspected.
        /// </summary>
        public void OnGetProductsData(bool _result, HashSet<string> _products)
        {
            if (_result)
            {
                ActivateButton(true);
            }
            else
            {
                ActivateButton(false); 
            }
        }

        /// <summary>
        /// tk2d text meshes apply a colour change only after Commit(), and the button state alone
        /// does not grey the label, so both are set together.
        /// </summary>
        public void ActivateButton( bool _activate )
        {
            if( _activate )
            {
                m_BuyButtonLabel.color = Color.white;
                m_BuyButtonLabel.Commit();
                m_RestoreButtonLabel.color = Color.white;
                m_RestoreButtonLabel.Commit();
                m_BuyButton.ButtonState = tk2dSpriteButton.eButtonState.kNormal;
                m_RestoreButton.ButtonState = tk2dSpriteButton.eButtonState.kNormal;
            }
            else
            {
                m_BuyButtonLabel.color = m_DisabledColor;
                m_BuyButtonLabel.Commit();
                m_RestoreButtonLabel.color = m_DisabledColor;
                m_RestoreButtonLabel.Commit();
                m_BuyButton.ButtonState = tk2dSpriteButton.eButtonState.kDisabled;
                m_RestoreButton.ButtonState = tk2dSpriteButton.eButtonState.kDisabled;
            }
        }

        public void OnButtonBuy_Clicked()
        {
            // The overlay stays up until a store result arrives in OnGameBought or
            // OnRestorePurchases, which run HideLoading.
            StartCoroutine(ShowLoading());
        }

        public void OnGameBought(bool _result)
        {
            if (_result)
            {
                // Sets the first 100 entries of levelUnlock to 1; UpdateButtons then runs on the
                // already unlocked data, before it is saved.
                for (int i = 0; i < 100; i++)
                {
                    Player.I.levelUnlock[i] = 1;
                }
                UpdateButtons();
                
                Player.I.Save();
                
                // isGameBought is saved through PlayerProfile rather than Player, so both saves
                // are needed to keep the purchase.
                Player.I.isGameBought = true;
                PlayerProfile.I.Save();
                
                m_BuyButton.gameObject.SetActive(false);
                m_RestoreButton.gameObject.SetActive(false);
                
            }
            else
            {
                Debug.Log("Game wasn't bought!");
            }
            // Stops every coroutine on this component, including a ShowLoading still ramping up,
            // so it and HideLoading don't write the overlay alpha in the same frames.
            StopAllCoroutines();
            StartCoroutine(HideLoading());
        }

        public void OnButtonRestore_Clicked()
        {
            StartCoroutine(ShowLoading());
        }

        public void OnRestorePurchases(bool _result, HashSet<string> _products)
        {
            if (_result)
            {
                // Only the product id "BuyFullGame" is acted on; OnGameBought starts a HideLoading
                // of its own, which the StopAllCoroutines below cancels so that one fade runs.
                foreach (string str in _products)
                {
                    if (str == "BuyFullGame") OnGameBought(true);
                }
            }
            StopAllCoroutines();
            StartCoroutine(HideLoading());
        }

        public void OpenAchievementsPanel()
        {
            windowManager.ShowWnd("AchievementsPanel", true, false);
        }

        public void OpenSettingsPanel()
        {
            windowManager.ShowWnd("SettingsPanel", true, false);
        }

        public void MoveToMainMenu()
        {
            windowManager.HideAll();
            StartCoroutine(FadeOut(0));
        }

        public void MoveToGame()
        {
            windowManager.HideAll();
            StartCoroutine(FadeOut(1));
        }

        /// <summary>
        /// Switching between main and bonus maps is allowed only once MaxAvailableLevel has reached
        /// Player.MAX_LEVEL; before that a localized message panel is shown and its OK handler
        /// closes it.
        /// </summary>
        public void SwitchMaps()
        {
            if (Player.Instance.MaxAvailableLevel == Player.MAX_LEVEL)
            {
                if (Player.I.SelectedLevelsMode == LevelsModeEnum.mainLevels)
                {
                    MainMap.SetActive(false);
                    BonuseMap.SetActive(true);
                    Player.I.ChangeLevelMode(LevelsModeEnum.bonusLevels);
                }
                else
                {
                    MainMap.SetActive(true);
                    BonuseMap.SetActive(false);
                    Player.I.ChangeLevelMode(LevelsModeEnum.mainLevels);
                }
                UpdateButtons();
            }
            else
            {
                windowManager.ShowWnd("MessagePanel", true, false);
                GUIPanelsParams.messageTitle = LocalizationManager.GetLocalizedString("bonuse_levels_message_title");
                GUIPanelsParams.messageBody = LocalizationManager.GetLocalizedString("bonuse_levels_message_body");
                GUIPanelsParams.OnMessageOk = delegate()
                {
                    windowManager.HideWnd("MessagePanel");
                };
            }
        }

        public void UpdateButtons()
        {
            if(OnMapButtonUpdate != null) OnMapButtonUpdate();
        }

        /// <summary>
        /// Debug shortcut, active only when ProjectSettings enables cheats: O raises
        /// MaxAvailableLevel to MAX_LEVEL, gives 3 stars to the first 48 star entries and 1 star to
        /// each later one, then refreshes the buttons.
        /// </summary>
        private void Update()
        {
            if (!ProjectSettings.I.isCheatEnabled)
            {
                return;
            }
            
            if (Input.GetKeyDown (KeyCode.O))
            {
                Player.Instance.MaxAvailableLevel = Player.MAX_LEVEL;
                Debug.Log("GetKeyDown(KeyCode.O)");

                for (int i = 0; i < Player.Instance.levelStars.Length; i++) 
                    if (i < 48)
                        Player.Instance.levelStars[i] = 3;
                    else
                        Player.Instance.levelStars[i] = 1;

                UpdateButtons();
            }
        }

        IEnumerator FadeIn()
        {
            // Starts from opaque black and, after a 0.1 s pause, lowers alpha by 1.5 per second,
            // so the fade takes about 0.67 s; Mathf.Max stops at exactly 0, so the loop ends and
            // the overlay is deactivated.
            Color col = new Color(0, 0, 0, 1.0f);
            shadowScene.color = col;
            shadowScene.gameObject.SetActive(true);
            bottomPanelAnim.Play ("bottom_panel_show");
            yield return new WaitForSeconds(0.1f);
            while (col.a > 0) 
            {
                shadowScene.color = col;
                col.a = Mathf.Max(0, col.a - 1.5f * Time.deltaTime);
                yield return 0;
            }

            shadowScene.gameObject.SetActive(false);
        }

        IEnumerator FadeOut(int mode)
        {
            // Raises alpha from 0 by 2 per second, about 0.5 s, while the bottom panel plays its
            // hide animation; the scene change waits for full black.
            Color col = new Color(0, 0, 0, 0.0f);
            shadowScene.gameObject.SetActive(true);
            bottomPanelAnim.Play("bottom_panel_hide");
            while (col.a < 1) 
            {
                shadowScene.color = col;
                col.a = Mathf.Min(1.0f, col.a + 2.0f * Time.deltaTime);
                yield return 0;
            }

            // Mode 0 goes to the main menu; any other mode goes to gameplay, possibly through a
            // comic first.
            if (mode == 0)
            {
                Player.I.NextScene = "MainMenu";
            }
            else
            {
                // Levels 21, 41, 61 and 81 show their comic the first time they are entered.
                switch (Player.I.CurrentLevel)
                {
                    case 21:
                        if (Player.I.comicsShowed[1] == 0) Player.I.NextScene = "Comics2";
                        else Player.I.NextScene = "Game_temp";
                        break;
                    case 41:
                        if (Player.I.comicsShowed[2] == 0) Player.I.NextScene = "Comics3";
                        else Player.I.NextScene = "Game_temp";
                        break;
                    case 61:
                        if (Player.I.comicsShowed[3] == 0) Player.I.NextScene = "Comics4";
                        else Player.I.NextScene = "Game_temp";
                        break;
                    case 81:
                        if (Player.I.comicsShowed[4] == 0) Player.I.NextScene = "Comics5";
                        else Player.I.NextScene = "Game_temp";
                        break;
                    default:
                        Player.I.NextScene = "Game_temp";
                        break;
                }
                // Integer division maps the level to its comic slot: 21/20 = 1, 41/20 = 2, 61/20 =
                // 3, 81/20 = 4, the same indices checked in the switch, so each comic is marked
                // shown and skipped next time.
                if (Player.I.NextScene != "Game_temp") Player.I.comicsShowed[Player.I.CurrentLevel / 20] = 1;
                Player.I.Save();
            }
            // Both modes send the playing-on-level event with the current level appended and then
            // load the Loader scene; NextScene is only stored on Player, not passed to LoadLevel.
            AnalyticsEvents.SendEvent(AnalyticsEvents.m_PlayingOnLevel + Player.I.CurrentLevel);
            Application.LoadLevel ("Loader");
        }

        IEnumerator ShowLoading()
        {
            // Raises the spinner to full alpha at 2 per second while the backdrop reaches half
            // opacity through col / 2; both stay visible when the coroutine ends, until
            // HideLoading runs.
            float col = 0.0f;
            m_ShadowBack.gameObject.SetActive(true);
            m_SpriteAnim.gameObject.SetActive(true);
            while (col < 1) 
            {
                m_ShadowBack.alpha = col / 2;
                m_SpriteAnim.alpha = col;
                col = Mathf.Min(1.0f, col + 2.0f * Time.deltaTime);
                yield return 0;
            }
        }

        IEnumerator HideLoading()
        {
            // Runs ShowLoading in reverse at 1.5 per second, always starting from full alpha
            // however far ShowLoading got, then deactivates both sprites.
            float col = 1f;
            while (col > 0) 
            {
                m_ShadowBack.alpha = col / 2;
                m_SpriteAnim.alpha = col;
                col = Mathf.Max(0, col - 1.5f * Time.deltaTime);
                yield return 0;
            }
            m_ShadowBack.gameObject.SetActive(false);
            m_SpriteAnim.gameObject.SetActive(false);
        }
    }
}
