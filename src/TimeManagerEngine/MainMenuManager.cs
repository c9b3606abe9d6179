/*
 * Runs the main menu scene. It hides desktop-only controls on Android and iOS, fades in from
 * black, and opens the menu's windows through the assigned window manager. After the fade, a
 * missing selected profile is created automatically on mobile or requested through the new-player
 * window elsewhere. Going to the map hides all windows, fades to black, chooses the comics scene
 * on first play or the map otherwise, and loads the Loader scene. Quitting goes through a confirm
 * window that receives its texts and callbacks via GUIPanelsParams.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace TimeManagerEngine
{
    public class MainMenuManager : wqLocalSingletonBehaviour<MainMenuManager>
    {
        public wqWindowManager windowManager;

        [SerializeField]
        private tk2dSprite shadowScene;

        [SerializeField]
        private GameObject exitButton;

        [SerializeField]
        private GameObject trophyButton;

        [SerializeField]
        private GameObject welcomeLabel;

        [SerializeField]
        private GameObject profilesButton;

        [SerializeField] private GameObject gameNameText;

		void Start()
		{
		    if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer){ //Android or iOS
		        exitButton.SetActive(false);
		        welcomeLabel.SetActive(false);
		        profilesButton.SetActive(false);
            }

			StartCoroutine(FadeIn());

		    // Menu music is started here only when arriving from the comics scene; for other
		    // origins this method does not start it.
		    if (AudioManager.PrevScene == AudioManager.SceneForMusicEnum.GameComics)
		    {
                wqGlobalSingletonBehaviour<AudioManager>.I.PlayMusic(AudioClipId.music_main_menu);
            }

		    if (!wqGlobalSingletonBehaviour<ProjectSettings>.I.isTrophiesEnabled)
		    {
		        trophyButton.SetActive(false);
		    }
            
            // gameNameText is optional and checked before use, unlike the other serialized
            // references.
            if(gameNameText)
            {
                gameNameText.SetActive(wqGlobalSingletonBehaviour<ProjectSettings>.I.showLocalizedGameName);
            }
            
		}

        #region ButtonDelegates

		public void OpenPlayerPanel()
	    {
		    windowManager.ShowWnd("PlayersPanel",true, false, true);
	    }

        public void OpenAchievementsPanel()
        {
            windowManager.ShowWnd("AchievementsPanel", true, false, true);
        }

        public void OpenSettingsPanel()
        {
            windowManager.ShowWnd("SettingsPanel", true, false, true);
        }

        public void MoveToMap()
        {
            windowManager.HideAll(true);
            // The fade coroutine ends by loading another scene, so the menu is left once it
            // completes.
            StartCoroutine(FadeOut(0));
        }

        public void OnButtonQuit_Click()
        {
            // The confirm window reads its texts and callbacks from these static fields, so they
            // must be set before ChangeWndTo opens it.
            GUIPanelsParams.confirmTitle = LocalizationManager.GetLocalizedString("title_txt_exit_header");
            GUIPanelsParams.confirmBody = LocalizationManager.GetLocalizedString("title_dlg_exit_confirm");
            GUIPanelsParams.OnConfirmYes = OnQuitConfirmYes_Clicked;
            GUIPanelsParams.OnConfirmNo = OnQuitConfirmNo_Clicked;
            windowManager.ChangeWndTo("ConfirmPanel", true, true, true);
        }

        private void OnQuitConfirmYes_Clicked()
        {
            windowManager.HideWnd("ConfirmPanel", true, false);

            // Progress is saved before Application.Quit so it is not lost when the application
            // closes.
            Player.Instance.Save();
            Application.Quit();
        }

        private void OnQuitConfirmNo_Clicked()
        {
            windowManager.HideWnd("ConfirmPanel", true, false);
        }

        #endregion

        #region Coroutines

		IEnumerator FadeIn()
		{
			// Starts fully black and lowers alpha by 1.5 per second, so the fade takes about 0.67
			// seconds. The color is applied before each decrement, and at alpha 0 the shade is
			// switched off rather than drawn.
			Color col = new Color(0,0,0,1);
		    shadowScene.color = col;
		    shadowScene.gameObject.SetActive(true);
			while(col.a > 0f)
			{
			    shadowScene.color = col;
			    col.a = Mathf.Max(0f, col.a - 1.5f * Time.deltaTime);
				yield return 0;
			}
		    shadowScene.gameObject.SetActive(false);

		    // The profile check runs only after the fade, so any prompt appears over a visible
		    // menu.
		    if (string.IsNullOrEmpty(Player.Instance.SelectedId))
		    {
                if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) //Android or iOS
                {
                    Player.I.AddPlayer("Player");
                }
                else
                {
                    windowManager.ShowWnd("NewPlayerPanel", true, false, true);
                }
			    
		    }
		}

        IEnumerator FadeOut(int mode)
        {
            // Alpha rises by 2 per second from 0, reaching full black after about half a second.
            Color col = new Color(0, 0, 0, 0);
            shadowScene.gameObject.SetActive(true);
            while (col.a < 1f)
            {
                shadowScene.color = col;
                col.a = Mathf.Min(1f, col.a + 2f * Time.deltaTime);
                yield return 0;
            }

            // On the first level with the first comic unseen, the comic is marked as shown and
            // saved before loading, so it plays only once. Either way, the target scene is stored
            // in Player.NextScene before the Loader scene is loaded.
            if (Player.I.MaxAvailableLevel == 1 && Player.I.comicsShowed[0] == 0)
			{
				Player.I.NextScene = "Comics1";
				Player.I.comicsShowed[0] = 1;
				Player.I.Save();
			}
			else
			{
				Player.I.NextScene = "MetaMap";
			}
            
            Application.LoadLevel("Loader");
        }

        #endregion

	    public void OnBtnExtrasClick()
	    {
            windowManager.ShowWnd("ExtrasPanel", true, false, true);
		}

        
	}
}
