/*
 * Lets the player pick classic or easy mode. Outside the game scene a flag click changes the
 * player's mode at once. Inside it, the choice is only held in CurrentMode until OK, which asks
 * for confirmation and, on yes, applies the mode and restarts the level. Showing the panel resets
 * the check icons and the pending choice to the player's mode.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
namespace TimeManagerEngine
{
    public class ModePanel : wqWindowCustomClip
    {
        const string GAMESCENE = "Game_temp";
        public GameObject ClassicModeCheckIcon;
        public GameObject EasyModeCheckIcon;

        /// <summary>
        /// Holds the pending choice inside the game scene. Outside it, the flags write to the
        /// player directly and this keeps the value set in OnStartShow.
        /// </summary>
        GameMode CurrentMode;
        public GameGUIManager UIManager;
       
        protected override void OnStartShow()
        {
            base.OnStartShow();
            if (Player.Instance.SelectedGameMode == GameMode.classicMode)
            {
                ClassicModeCheckIcon.SetActive(true);
                EasyModeCheckIcon.SetActive(false);
            }
            else
            {
                ClassicModeCheckIcon.SetActive(false);
                EasyModeCheckIcon.SetActive(true);
            }
            CurrentMode = Player.Instance.SelectedGameMode;
        }
        public void OnBtnOkClick()
        {
            // No confirmation is needed outside the game scene, where the mode is already applied,
            // or when the pending choice equals the current mode.
            if (SceneManager.GetActiveScene().name != GAMESCENE || CurrentMode == Player.Instance.SelectedGameMode)
            {
                wqLocalSingletonBehaviour<wqSingleWindowManager>.Instance.wndManager.ChangeWndTo("SettingsPanel", true, true, true);
            }
            else
            {
                print(Player.Instance.SelectedGameMode+ "    " + CurrentMode);
                // The yes/no callbacks and texts are stored in GUIPanelsParams before ConfirmPanel
                // is shown. Yes applies the pending mode, logs a restart event tagged with the
                // level number, restarts the level, hides this panel and returns to play.
                GUIPanelsParams.OnConfirmYes = delegate
                {
                    Player.Instance.ChangeGameMode(CurrentMode);
                    AnalyticsEvents.SendEvent(AnalyticsEvents.m_RestartLevel + Player.I.CurrentLevel);
                    wqLocalSingletonBehaviour<LevelDataManager>.Instance.RestartLevel();
                    wqLocalSingletonBehaviour<GameGUIManager>.Instance.windowManager.HideWnd(this, true, false);
                    wqLocalSingletonBehaviour<GameGUIManager>.Instance.MoveToGame(true);
                };
                // No leaves the player's mode unchanged and returns to settings; the pending
                // choice is reset the next time the panel is shown.
                GUIPanelsParams.OnConfirmNo = delegate
                {
                    UIManager.windowManager.ChangeWndTo("SettingsPanel", true, true, true);
                };
                GUIPanelsParams.confirmTitle = LocalizationManager.GetLocalizedString("gamemode_confirmTitle");
                GUIPanelsParams.confirmBody = LocalizationManager.GetLocalizedString("gamemode_confirmBody");
                UIManager.windowManager.ChangeWndTo("ConfirmPanel", true, true, true);
            }

        }
        public void OnFlagClassicClick()
        {
            if (SceneManager.GetActiveScene().name != GAMESCENE)
            {
                Player.Instance.ChangeGameMode(GameMode.classicMode);
            }
            else
            {
                CurrentMode = GameMode.classicMode;
            }
            ClassicModeCheckIcon.SetActive(true);
            EasyModeCheckIcon.SetActive(false);
        }
        public void OnFlagEasyClick()
        {
            if (SceneManager.GetActiveScene().name != GAMESCENE)
            {
                Player.Instance.ChangeGameMode(GameMode.easyMode);
            }
            else
            {
                CurrentMode = GameMode.easyMode;
            }
            ClassicModeCheckIcon.SetActive(false);
            EasyModeCheckIcon.SetActive(true);
        }
    }
}
