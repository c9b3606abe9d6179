/*
 * On start, opens RateTheGame through the map's window manager when the selected profile's highest
 * available level equals its rate-panel level index or the profile asked to be reminded later,
 * unless the window was already put off in this run (RateTheGame.IsShowed).
 */
using UnityEngine;
using TimeManagerEngine;

public class RatePanelController : MonoBehaviour
{
	void Start ()
    {
        if (PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].maxAvailableLevel == PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].RatePanelLevelIndex || PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].ShowRateLater)
        {
            if (!RateTheGame.IsShowed) wqLocalSingletonBehaviour<MetaMapManager>.I.windowManager.ShowWnd("RateTheGame", true, false);
        }
	}
}
