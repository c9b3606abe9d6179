/*
 * Shows an upgrade marker on a building only when its available action is an upgrade. It then
 * switches the marker between the enough-resources and not-enough-resources sprites whenever the
 * player's resources change. Without a BaseBuilding on the same object, nothing is set up. The
 * change event is subscribed only in the upgrade case, and OnDestroy removes the subscription.
 */
using UnityEngine;

namespace TimeManagerEngine
{
    public class UpgradeableBuilding : MonoBehaviour
    {
        [SerializeField] 
        private tk2dSprite upgradeableIcon;
        private BaseBuilding curBuilding;

        void Start()
        {
            curBuilding = GetComponent<BaseBuilding>();
            if (curBuilding == null)
                return;

            ActionType curAction = GameLogicManager.I.GetAvailableAction(curBuilding);
            if (curAction != ActionType.Act_Obj_Upgrade)
            {
                upgradeableIcon.gameObject.SetActive(false);
                return;
            }
            
            upgradeableIcon.gameObject.SetActive(true);

            Player.I.event_resourcesAmountChanged += UpdateIcon;
            UpdateIcon(Player.I.ResourcesHave);
        }

        void UpdateIcon(ResourcesAmount amount)
        {
            var isOk = GameLogicManager.I.CheckIfActionCanBeDone(ActionType.Act_Obj_Upgrade, curBuilding);
            upgradeableIcon.SetSprite(isOk ? "building_enough_resources_to_upgrade" : "building_not_enough_resources_to_upgrade");
        }

        void OnDestroy()
        {
            if (Player.I != null)
            {
                Player.I.event_resourcesAmountChanged -= UpdateIcon;
            }
        }
    }
}
