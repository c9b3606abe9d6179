/*
 * Profile list window. Label objects and their matching border objects are filled in order from
 * Player.Instance.Ids, with a border shown around the selected profile, and the New and Delete
 * buttons follow profile-count limits. Clicking a label selects the profile named by its text,
 * found through a lookup built in Start from each label's tk2dUIItem. Deleting asks through the
 * confirm window, with callbacks passed in GUIPanelsParams, then removes the selected player and
 * refreshes the list.
 */
using System.Collections.Generic;
using UnityEngine;


namespace TimeManagerEngine
{
    public class PlayersPanel : wqWindowCustomClip
    {
        /// <summary>
        /// Labels and borders are paired by index, and both lists need at least one entry per
        /// profile, since UpdateList indexes them directly.
        /// </summary>
        public List<tk2dTextMesh> playersElements; 
        public List<GameObject> elementsBorders;
        [SerializeField] private tk2dSpriteButton buttonNew; 
        [SerializeField] private tk2dSpriteButton buttonDelete;
        /// <summary>
        /// Maps each label's tk2dUIItem back to its label so the click handler can read the profile
        /// name; each label needs its own tk2dUIItem, because Dictionary.Add throws on a repeated
        /// key.
        /// </summary>
        private Dictionary<tk2dUIItem, tk2dTextMesh> cachedPlayerLabels;

        void Start()
        {
            cachedPlayerLabels = new Dictionary<tk2dUIItem, tk2dTextMesh>();
            foreach (var tkTextMesh in playersElements)
            {
                cachedPlayerLabels.Add(tkTextMesh.GetComponent<tk2dUIItem>(), tkTextMesh);
            }
        }

        /// <summary>
        /// Refreshed on every show because profiles can change in other windows.
        /// </summary>
        protected override void OnStartShow()
        {
            base.OnStartShow();
            UpdateList();
            UpdateButtons();
        }

        void UpdateList()
        {
            int i = 0;
            // All labels are hidden first so slots past the current profile count stay hidden, for
            // example after a deletion.
            for (i = 0; i < playersElements.Count; i++)
            {
                playersElements[i].gameObject.SetActive(false);
            }

            i = 0;
            foreach (var id in Player.Instance.Ids)
            {
                if (i < Player.Instance.Ids.Count)
                {
                    playersElements[i].gameObject.SetActive(true);
                    playersElements[i].text = id;
                    // The border is shown only for the label whose text equals the selected id.
                    elementsBorders[i].SetActive(playersElements[i].text.Equals(Player.Instance.SelectedId));
                }
                else
                {
                    playersElements[i].gameObject.SetActive(false);
                }
                i++;

            }
        }

        private void UpdateButtons()
        {
            // New is disabled once there are Player.MAX_IDS profiles, and Delete when one or none
            // remains, so the last profile cannot be deleted from here.
            if (Player.Instance.Ids.Count >= Player.MAX_IDS)
            {
                buttonNew.ButtonState = tk2dSpriteButton.eButtonState.kDisabled;
            }
            else
            {
                buttonNew.ButtonState = tk2dSpriteButton.eButtonState.kNormal;
            }

            if (Player.Instance.Ids.Count <= 1)
            {
                buttonDelete.ButtonState = tk2dSpriteButton.eButtonState.kDisabled;
            }
            else
            {
                buttonDelete.ButtonState = tk2dSpriteButton.eButtonState.kNormal;
            }
        }

        #region ButtonDelegates

        public void OnPlayerElement_Clicked(tk2dUIItem item)
        {
            // Clicking the profile that is already selected does nothing.
            if (Player.Instance.SelectedId.Equals(cachedPlayerLabels[item].text)) { return; }
            Player.I.SelectPlayer(cachedPlayerLabels[item].text);
            UpdateList();
        }

		public void OnButtonOk_Clicked()
		{
            // Saved before closing so the selection persists.
            Player.Instance.Save();
			wqLocalSingletonBehaviour<wqSingleWindowManager>.Instance.wndManager.HideWnd(this, true, false);
		}

        public void OnButtonCreate_Clicked()
        {
            wqLocalSingletonBehaviour<wqSingleWindowManager>.Instance.wndManager.ChangeWndTo("NewPlayerPanel", true, true, true);
        }

        public void OnButtonDelete_Clicked()
        {
            // Returns when only one profile exists, matching the disabled Delete button.
            if (Player.Instance.Ids.Count == 1) { return; }
            GUIPanelsParams.confirmTitle = LocalizationManager.GetLocalizedString("profiles_txt_header_delete_player");
            // The localized confirm text receives the selected profile name as its {0} argument.
            GUIPanelsParams.confirmBody = string.Format(LocalizationManager.GetLocalizedString("profiles_dlg_delete_confirm"), Player.Instance.SelectedId);
            GUIPanelsParams.OnConfirmYes = OnDeleteConfirm_Yes;
            GUIPanelsParams.OnConfirmNo = OnDeleteConfirm_No;
            wqLocalSingletonBehaviour<wqSingleWindowManager>.Instance.wndManager.ChangeWndTo("ConfirmPanel", true, true, true);
        }

        public void OnDeleteConfirm_Yes()
        {
            // The list and buttons are refreshed after DeletePlayer so they show the profiles left
            // after deletion.
            wqLocalSingletonBehaviour<wqSingleWindowManager>.Instance.wndManager.ChangeWndTo("PlayersPanel", true, true, true);
            Player.I.DeletePlayer();
            UpdateList();
            UpdateButtons();
        }

        public void OnDeleteConfirm_No()
        {
            wqLocalSingletonBehaviour<wqSingleWindowManager>.Instance.wndManager.ChangeWndTo("PlayersPanel", true, true, true);
        }

        #endregion
	}
}
