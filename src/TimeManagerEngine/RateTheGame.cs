/*
 * Handles the three buttons of the rate-the-game window. Each button updates the selected player's
 * entry in PlayerProfile, saves the profile and then hides the window through the single window
 * manager.
 */
using UnityEngine;

namespace TimeManagerEngine
{
    public class RateTheGame : wqWindowCustomClip
    {
	    /// <summary>
	    /// Static, so once Later is pressed it stays true for the rest of the app run, even after
	    /// the window is hidden; only OnBtnLaterClick sets it.
	    /// </summary>
	    public static bool IsShowed = false;

        public string GoogleplayLink = "https://play.google.com/store/apps/details?id=com.solderex.gnomesgardenlostking.premium.googleplay";
        public string AppstoreLink = "https://play.google.com/store/apps/details?id=com.solderex.gnomesgardenlostking.premium.googleplay";
        public string MacstoreLink = "https://itunes.apple.com/us/app/gnomes-garden-the-lost-king/id1369137813?l=ru&ls=1&mt=8";

        public void OnBtnNowClick()
        {
            Application.OpenURL(MacstoreLink);
            // Resets the stored index to 0 and clears the later flag; Later, by contrast, only
            // sets the flag.
            PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].RatePanelLevelIndex = 0;
            PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].ShowRateLater = false;
            PlayerProfile.I.Save();

	        wqLocalSingletonBehaviour<wqSingleWindowManager>.Instance.wndManager.HideWnd(this, true, false);
        }

        public void OnBtnLaterClick()
        {
            PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].ShowRateLater = true;
            PlayerProfile.I.Save();
	        IsShowed = true;

	        wqLocalSingletonBehaviour<wqSingleWindowManager>.Instance.wndManager.HideWnd(this, true, false);
        }

        public void OnBtnNotNowClick()
        {
            // Raises the stored index by 5 (10 becomes 15, for example) and clears the later flag.
            PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].RatePanelLevelIndex += 5;
            PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].ShowRateLater = false;
            PlayerProfile.I.Save();

	        wqLocalSingletonBehaviour<wqSingleWindowManager>.Instance.wndManager.HideWnd(this, true, false);
        }
    }
}
