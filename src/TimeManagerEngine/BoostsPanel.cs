/*
 * Waits until BoostsManager has a non-empty boost list. It then shows each boost item only if its
 * boost is available. In easy mode the second item is hidden whatever its availability.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

namespace TimeManagerEngine
{
    public class BoostsPanel : MonoBehaviour
    {
        [SerializeField]
        List<UIBoostItem> boostItems = null;

        IEnumerator Start()
        {
            while(wqLocalSingletonBehaviour<BoostsManager>.I.boosts == null || wqLocalSingletonBehaviour<BoostsManager>.I.boosts.Count == 0)
            {
                yield return null;
            }
            foreach(UIBoostItem boostItem in boostItems)
            {
                 boostItem.gameObject.SetActive(boostItem.boost.isAvailable);
            }

            if (Player.Instance.SelectedGameMode == GameMode.easyMode)
                boostItems[1].gameObject.SetActive(false);
        }
    }
}
