/*
 * On start, compares the selected profile's highest available level with its rate-panel level
 * index; a match leads to no action.
 */
using UnityEngine;
using TimeManagerEngine;

public class RatePanelController : MonoBehaviour
{
	void Start ()
    {
        if (PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].maxAvailableLevel == PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].RatePanelLevelIndex)
        {

        }
	}
}
