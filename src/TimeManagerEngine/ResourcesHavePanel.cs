/*
 * Keeps four labels showing the player's food, wood, stone and gem amounts. Start subscribes to
 * the player's change event and then calls the handler once with the current amounts, so the
 * labels are filled before any change fires. OnDestroy unsubscribes only while the player instance
 * still exists.
 */
using UnityEngine;
using TimeManagerEngine;

namespace TimeManagerEngine
{
    public class ResourcesHavePanel : MonoBehaviour 
    {
        public tk2dTextMesh valueFood;
        public tk2dTextMesh valueWood;
        public tk2dTextMesh valueStone;
        public tk2dTextMesh valueGem;

        void Start()
        {
            Player.Instance.event_resourcesAmountChanged += Handleevent_resourcesAmountChanged;

            Handleevent_resourcesAmountChanged(Player.Instance.ResourcesHave);
        }
        void OnDestroy()
        {
            if (Player.Instance != null)
            {
                Player.Instance.event_resourcesAmountChanged -= Handleevent_resourcesAmountChanged;
            }
        }

        void Handleevent_resourcesAmountChanged (ResourcesAmount amount)
        {
            valueFood.text = amount.food.ToString();
            valueWood.text = amount.wood.ToString();
            valueStone.text = amount.stone.ToString();
            valueGem.text = amount.gem.ToString();

            // Commit rebuilds each text mesh so the new values are drawn.
            valueFood.Commit();
            valueWood.Commit();
            valueStone.Commit();
            valueGem.Commit();
        }
    }
}
