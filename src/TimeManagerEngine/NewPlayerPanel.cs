/*
 * Window for entering a new profile name. On show it clears the input; if no profiles exist yet,
 * it disables Cancel and records this as a first launch. OK trims the name and rejects an empty or
 * existing name by switching to the message window, whose OK reopens this one; otherwise it adds
 * the player. After a first-launch entry this window just closes, while a later entry switches
 * back to the players list.
 */
using UnityEngine;


using TimeManagerEngine;

namespace TimeManagerEngine
{
    public class NewPlayerPanel : wqWindowCustomClip
    {
        [SerializeField] private tk2dSpriteButton cancelButton;
        [SerializeField] private tk2dUITextInput nameInput;

        private bool isFirstLaunch;

        protected override void Awake()
        {
            base.Awake();

            // The placeholder text is looked up once at Awake, so it uses the language active at
            // that time.
            nameInput.emptyDisplayText = LocalizationManager.GetLocalizedString("profiles_dlg_type_here");
        }

        

        protected override void OnStartShow()
        {
            // Cleared on every show, so returning from an error message also starts with an empty
            // field.
            nameInput.Text = string.Empty;
            if (Player.Instance.Ids.Count <= 0)
            {
                cancelButton.ButtonState = tk2dSpriteButton.eButtonState.kDisabled;
                isFirstLaunch = true;
            }
            else
            {
                cancelButton.ButtonState = tk2dSpriteButton.eButtonState.kNormal;
                isFirstLaunch = false;
            }

            base.OnStartShow();
        }

		public void OnButtonOk_Clicked()
		{
            // Trimming means a name made only of spaces becomes empty and triggers the empty-name
            // message.
            string name = nameInput.Text.Trim();
		    if (!string.IsNullOrEmpty(name))
		    {
		        // The duplicate check uses the trimmed name, so surrounding spaces cannot make an
		        // existing name look new.
		        if (Player.Instance.Ids.Contains(name))
		        {
                    GUIPanelsParams.messageTitle = LocalizationManager.GetLocalizedString("profiles_txt_header_error");
                    GUIPanelsParams.messageBody = LocalizationManager.GetLocalizedString("profiles_dlg_exist");
                    GUIPanelsParams.OnMessageOk = OnMessageOk_Clicked;
				    wqLocalSingletonBehaviour<MainMenuManager>.Instance.windowManager.ChangeWndTo("MessagePanel", true, true, true);

                    return;
		        }
		        else
		        {
		            Player.I.AddPlayer(name);
		        }
		    }
		    else
		    {
                GUIPanelsParams.messageTitle = LocalizationManager.GetLocalizedString("profiles_txt_header_error");
                GUIPanelsParams.messageBody = LocalizationManager.GetLocalizedString("profiles_dlg_name_empty");
                GUIPanelsParams.OnMessageOk = OnMessageOk_Clicked;
				wqLocalSingletonBehaviour<MainMenuManager>.Instance.windowManager.ChangeWndTo("MessagePanel", true, true, true);

				return;
			}
             
		    // On first launch there is no players list to return to, so this window just closes.
		    if (isFirstLaunch)
		    {
                wqLocalSingletonBehaviour<MainMenuManager>.Instance.windowManager.HideWnd(this, true, false);
                isFirstLaunch = false;
            }
		    else
		    {
                wqLocalSingletonBehaviour<MainMenuManager>.Instance.windowManager.ChangeWndTo("PlayersPanel", true, true, true);
		    }
			
		}

		public void OnButtonCancel_Clicked()
		{
            wqLocalSingletonBehaviour<MainMenuManager>.Instance.windowManager.ChangeWndTo("PlayersPanel", true, true, true);
		}

        public void OnMessageOk_Clicked()
        {
            wqLocalSingletonBehaviour<MainMenuManager>.Instance.windowManager.ChangeWndTo("NewPlayerPanel", true, true, true);
        }

       
    }
}
