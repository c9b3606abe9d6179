/*
 * Runs the in-level UI flow. Start fades the scene in from black, then opens the start panel, and
 * hooks FinishLevel to the task-completion event. FinishLevel records stars and unlocks, saves,
 * blocks input and waits for effects before opening the finish panel. The pause and finish panels
 * freeze the game by setting the game time scale to zero. Leaving the level hides all windows and
 * runs IE_FadeOut, which either reloads the current scene or stores a destination in
 * Player.NextScene and loads the "Loader" scene.
 */
using System;
using System.Collections;
using UnityEngine;


namespace TimeManagerEngine
{
	public class GameGUIManager : wqLocalSingletonBehaviour<GameGUIManager>
	{
		public wqWindowManager windowManager = null;


		[SerializeField]
		private Animation bottomPanelAnim = null;
		[SerializeField]
		private Animation resourcesPanelAnim = null;
		[SerializeField]
		private Animation timerPanelAnim = null;
		[SerializeField]
		private tk2dSprite shadowScene = null;
		[SerializeField]
		private GameObject uiBlocker = null;

		#region TUTORIAL
		[SerializeField]
		private GameObject changeTutorialEnabledButton = null;
		[SerializeField]
		private tk2dTextMesh changeTutorialEnabledLabel = null;
		#endregion // TUTORIAL

		[NonSerialized]
		public DialogsManager DialogsMng;


		void Start()
		{
			// Cached here so that IE_ShowingGamePanels can call CheckDialog later.
			DialogsMng = DialogsManager.Instance;
			TaskManager.I.event_tasksCompleted += FinishLevel;
			StartCoroutine(IE_FadeIn());
		}

		#region TUTORIAL
		void OnEnable()
		{
			// The button is refreshed before subscribing, so the label is correct even if the flag
			// changed while this object was disabled.
			UpdateChangeTutorialButton();
			Player.I.event_tutorial_enabled_changed += UpdateChangeTutorialButton;
		}
		void OnDisable()
		{
			Player.I.event_tutorial_enabled_changed -= UpdateChangeTutorialButton;
		}
		private void UpdateChangeTutorialButton()
		{
			changeTutorialEnabledLabel.text = Player.I.TutorialEnabled ? LocalizationManager.GetLocalizedString("game_btn_disable_tutorial") : LocalizationManager.GetLocalizedString("game_btn_enable_tutorial");
			// The toggle is visible only in main-levels mode and only when TutorialsManager has a
			// tutorial for the current level. In any other mode it is hidden.
			if(Player.I.SelectedLevelsMode == LevelsModeEnum.mainLevels) changeTutorialEnabledButton.SetActive(TutorialsManager.I.HasImplementationForLevel(Player.I.CurrentLevel));
			else changeTutorialEnabledButton.SetActive(false);
		}
		#endregion // TUTORIAL

		public void OpenPausePanel()
		{
			windowManager.ShowWnd("PausePanel", true, false, true);

			// Pausing works by zeroing the game time scale, not Unity's Time.timeScale.
			AppTimer.Instance.gameTimeScale = 0f;
		}

		public void OpenFinishPanel()
		{
			windowManager.ShowWnd("FinishPanel", true, false, true);

			AppTimer.Instance.gameTimeScale = 0f;
		}

		/// <summary>
		/// The mode codes passed to IE_FadeOut are 0 for the game (reload the scene or continue
		/// onward), 1 for the meta map and 2 for the main menu.
		/// </summary>
		public void MoveToGame(bool isRestart = true)
		{
			windowManager.HideAll(true);
			StartCoroutine(IE_FadeOut(0, isRestart));
		}

		public void MoveToMetaMap()
		{
			windowManager.HideAll(true);
			StartCoroutine(IE_FadeOut(1));
		}

		public void MoveToMainMenu()
		{
			windowManager.HideAll(true);
			StartCoroutine(IE_FadeOut(2));
		}

		public void ShowGamePanel()
		{
			StartCoroutine(IE_ShowingGamePanels());
		}

		public void FinishLevel()
		{
			// The handler unsubscribes first, so a second completion event cannot start another
			// finish sequence.
			TaskManager.I.event_tasksCompleted -= FinishLevel;

			if (Player.Instance.SelectedLevelsMode == LevelsModeEnum.mainLevels)
			{
				// Levels are 1-based, so CurrentLevel - 1 is the array index. Only the best result
				// is kept: stored 2 and earned 3 gives 3, while stored 3 and earned 1 keeps 3.
				Player.Instance.levelStars[Player.Instance.CurrentLevel - 1] = Mathf.Max(Player.Instance.levelStars[Player.Instance.CurrentLevel - 1], Player.Instance.currStarsAmount);
				Player.Instance.MaxAvailableLevel = Player.Instance.CurrentLevel + 1;

			}
			else
			{
				Player.Instance.levelStarsBonus[Player.Instance.CurrentLevelBonus - 1] = Mathf.Max(Player.Instance.levelStarsBonus[Player.Instance.CurrentLevelBonus - 1], Player.Instance.currStarsAmount);
				Player.Instance.MaxAvailableLevelBonus = Player.Instance.CurrentLevelBonus + 1;
			}

			Player.Instance.Save();

			AudioManager.I.PlaySound(AudioClipId.sound_mission_completed, 3f);

			AppTimer.Instance.gameTimeScale = 0f;
			// The blocker stays on through the celebration, and this method does not turn it off.
			UIBlockerSetActive(true);
#region TUTORIAL
			changeTutorialEnabledButton.SetActive(false);
#endregion // TUTORIAL

			StartCoroutine(IE_FinishLevel());
		}

		IEnumerator IE_ShowingGamePanels()
		{
			bottomPanelAnim.Play("bottom_panel_show");
			resourcesPanelAnim.Play("resource_panel_show");
			// The timer panel is only shown in classic mode, although IE_FadeOut hides it in every
			// mode.
			if (Player.Instance.SelectedGameMode == GameMode.classicMode)
			{
				timerPanelAnim.Play("timer_panel_show");
			}
			// Input is blocked for 0.9 s while the show animations play, then pending dialogs are
			// checked and input is released.
			UIBlockerSetActive(true);

			yield return new WaitForSeconds(0.9f);
			DialogsMng.CheckDialog();
			UIBlockerSetActive(false);
		}

		public void ShowStartMesage()
		{
			GameGUIManager.Instance.windowManager.ShowWnd("StartMessage", true, false, false);
		}

		public void UIBlockerSetActive(bool val)
		{
			uiBlocker.gameObject.SetActive(val);
		}

		IEnumerator IE_FinishLevel()
		{
			// Polls every 0.1 s until the effect manager allows the finish effect to start.
			while (!EffectManager.I.CanFinishLevel())
			{
				yield return new WaitForSeconds(0.1f);
			}
			EffectBase eff = EffectManager.I.CreateEffect(EffectType.kEffect_LevelFinish, true);
			AudioManager.I.PlaySound(AudioClipId.sound_firework, 1f);

			// Waits one frame at a time until the finish effect stops, so the finish panel opens
			// after the fireworks.
			while (eff.IsPlaying)
			{
				yield return 0;
			}
			OpenFinishPanel();
		}

		IEnumerator IE_FadeIn()
		{
			// Starts fully opaque. Alpha drops by 1.5 per second, so the fade takes about 0.67 s,
			// and Mathf.Max clamps it at 0 so the loop ends.
			Color col = new Color(0f, 0f, 0f, 1f);
			shadowScene.color = col;
			shadowScene.gameObject.SetActive(true);
			print(shadowScene.gameObject.name + " - shadowScene.gameObject.name");
			while (col.a > 0f)
			{
				shadowScene.color = col;
				col.a = Mathf.Max(0f, col.a - 1.5f * Time.deltaTime);
				yield return 0;
			}
			shadowScene.gameObject.SetActive(false);
			
			windowManager.ShowWnd("StartPanel", true, false, true);
		}

		IEnumerator IE_FadeOut(int mode, bool isRestart = true)
		{
			// The level is read before the fade, so the Comics6 check uses the level that was
			// being played.
			int currLevel = Player.Instance.CurrentLevel;

			Color col = new Color(0f, 0f, 0f, 0f);
			shadowScene.gameObject.SetActive(true);

			bottomPanelAnim.Play("bottom_panel_hide");
			resourcesPanelAnim.Play("resource_panel_hide");
			timerPanelAnim.Play("timer_panel_hide");

			while (col.a < 1f)
			{
				shadowScene.color = col;
				// Alpha rises by 2 per second, so the screen is fully black after about 0.5 s, and
				// Mathf.Min clamps it at 1.
				col.a = Mathf.Min(1f, col.a + 2f * Time.deltaTime);
				yield return 0;
			}

			if (mode == 0)
			{
				if (isRestart)
				{
					// A restart reloads the running scene directly. The yield break skips both
					// Save and the Loader scene.
					Application.LoadLevel(Application.loadedLevel);
					yield break;
				}
				else if (!isRestart && currLevel == Player.MAX_LEVEL && Player.Instance.SelectedLevelsMode == LevelsModeEnum.mainLevels)
				{
					// Continuing after the last main level goes to "Comics6" and sets entry 5 of
					// comicsShowed to 1.
					Player.Instance.NextScene = "Comics6";
					Player.Instance.comicsShowed[5] = 1;
				}
				else
				{
					Player.Instance.NextScene = "MetaMap";
				}
				// Save runs only on the mode 0 path that does not restart.
				Player.Instance.Save();
			}
			else if (mode == 1)
			{
				Player.Instance.NextScene = "MetaMap";
			}
			else
			{
				Player.Instance.NextScene = "MainMenu";
			}
			// Every path except the restart goes through the "Loader" scene, with NextScene
			// holding the final destination.
			Application.LoadLevel("Loader");
		}

		//OnClickButton
		void OnChangeTutorialEnabledButton_clicked()
		{
			// The callbacks are set before the panel is shown. Yes flips the tutorial flag and
			// closes the panel; No only closes it.
			GUIPanelsParams.OnConfirmYes = () => { Player.I.TutorialEnabled = !Player.I.TutorialEnabled; windowManager.HideWnd("ConfirmPanel", true, false); };
			GUIPanelsParams.OnConfirmNo = () => windowManager.HideWnd("ConfirmPanel", true, false);
			// The title and body describe the opposite of the current state.
			if (Player.I.TutorialEnabled)
			{
				GUIPanelsParams.confirmTitle = LocalizationManager.GetLocalizedString("tutorial_txt_disable_tutorial");
				GUIPanelsParams.confirmBody = LocalizationManager.GetLocalizedString("tutorial_dlg_disable_tutorial");
			}
			else
			{
				GUIPanelsParams.confirmTitle = LocalizationManager.GetLocalizedString("tutorial_txt_enable_tutorial");
				GUIPanelsParams.confirmBody = LocalizationManager.GetLocalizedString("tutorial_dlg_enable_tutorial");
			}
			windowManager.ChangeWndTo("ConfirmPanel", true, true, true);
		}
	}
}
