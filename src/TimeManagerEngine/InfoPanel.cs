/*
 * Fills a tooltip with a localized title, a "give" row and a "need" row, and lays it out to fit
 * whichever rows are visible. Show stores its arguments, so UpdatePanel can rerun Show with the
 * same data whenever the player's resources change. The subscription is made on the first Show and
 * removed in Hide. The give row shows only the first resource with a positive amount. The need row
 * lists every positive requirement, with worker-type resources first, colored by whether the
 * player has enough.
 */
using System.Collections.Generic;
using UnityEngine;


namespace TimeManagerEngine
{
    public class InfoPanel : MonoBehaviour
    {
        //Label
        public tk2dTextMesh textTitle;
        public tk2dTextMesh textNeed;
        public tk2dTextMesh textGive;
        //Groups 
        public GameObject needGroup;
        public GameObject giveGroup;
        //Icons
        public GameIconView[] needIcons;
        public tk2dTextMesh[] needValues;
        public GameIconView giveIcons;
        public tk2dTextMesh giveValues;
        //Text colors
        public Color enoughColor;
        public Color notEnoughColor;

        /// <summary>
        /// counter and i are fields reused as loop variables on every Show call.
        /// </summary>
        private int counter;
        private int i;

        //params
        private string titleLabel;
        private string needLabel;
        private string giveLabel;
        /// <summary>
        /// The stored arguments let UpdatePanel rebuild the panel without the caller.
        /// </summary>
        private ResourcesAmount need;
        private ResourcesAmount give;
        private bool _isObstacle;

        /// <summary>
        /// InfoPanelManager uses this size to keep the panel on screen.
        /// </summary>
        public Vector2 BaseSize;

        /// <summary>
        /// The list is reused and cleared on each Show, and it holds resource indices in display
        /// order.
        /// </summary>
        private List<int> resIndexes = new List<int>();

        public void Show(string titleLabel, string needLabel, string giveLabel, ResourcesAmount need, ResourcesAmount give, bool isObstacle)
        {
            this.titleLabel = titleLabel;
            this.needLabel = needLabel;
            this.giveLabel = giveLabel;
            this.need = need;
            this.give = give;
            this._isObstacle = isObstacle;

            int valGive = 0;

            //Set Labels text
            textTitle.text = LocalizationManager.GetLocalizedString(titleLabel);
            textTitle.Commit();
            textNeed.text = LocalizationManager.GetLocalizedString(needLabel);
            textNeed.Commit();
            textGive.text = LocalizationManager.GetLocalizedString(giveLabel);
            textGive.Commit();

            //Show give resources
            counter = 0;
            // Scans resource indices from Res_Food up to Res_Count (exclusive) and stops at the
            // first positive give amount. A null give leaves counter at 0, which hides the give
            // group.
            for (i = (int)ResourceType.Res_Food; i < (int)ResourceType.Res_Count; i++)
            {
                if (give != null)
                {
                    if (give[i] > 0)
                    {
                        counter++;
                        giveIcons.SetIcon((ResourceType)i);
                        giveValues.text = give[i].ToString();
                        valGive = give[i];
                        giveValues.Commit();
                        break;
                    }

                }
            }
            if (counter == 0)
            {
                giveGroup.SetActive(false);
            }
            else
            {
                giveGroup.SetActive(true);
            }
            //Show give resources per worker for obstacle
            if (this._isObstacle)
            {
                // For obstacles the displayed give is multiplied by the required workers: give 5
                // with need.worker 3 shows "15". need must not be null here or in the loop below.
                giveValues.text = (valGive * need.worker).ToString();
                giveValues.Commit();
            }
            //Show need resources
            resIndexes.Clear();
            for (i = (int)ResourceType.Res_Food; i < (int)ResourceType.Res_Count; i++)
            {
                if (need[i] > 0)
                {
                    // Insert(0) puts worker types ahead of other resources, with the last one
                    // found placed first. If both worker and wizard are needed, the order is
                    // wizard, worker, then other types in index order.
                    if (i == (int)ResourceType.Res_Worker || i == (int)ResourceType.Res_Fireman || i == (int)ResourceType.Res_Wizard)
                    {
                        resIndexes.Insert(0, i);
                    }
                    else
                    {
                        resIndexes.Add(i);
                    }
                }
            }
            if (resIndexes.Count > 0)
            {
                for (i = 0; i < resIndexes.Count; i++)
                {

                    // needIcons and needValues must hold at least as many entries as there are
                    // positive requirements.
                    needIcons[i].SetIcon((ResourceType)resIndexes[i]);
                    needValues[i].text = need[resIndexes[i]].ToString();
                    needValues[i].Commit();

                    // The value is shown in the enough color when the requirement is no more than
                    // the player's stock of that resource.
                    if (need[resIndexes[i]] <= Player.Instance.ResourcesHave[resIndexes[i]])
                    {
                        needValues[i].color = enoughColor;
                    }
                    else
                    {
                        needValues[i].color = notEnoughColor;
                    }


                }
                needGroup.SetActive(true);
            }
            else
            {
                needGroup.SetActive(false);
            }

            //Set title text 
            //1 line
            if (!needGroup.activeSelf && !giveGroup.activeSelf)
            {
                // With neither group visible, only the title is shown, at y 6.
                posTitle = textTitle.transform.localPosition;
                posTitle.y = 6f;
                textTitle.transform.localPosition = posTitle;
            }
            else if (needGroup.activeSelf && !giveGroup.activeSelf)//2 line - title-group_need
            {
                // With only the need group visible, the title goes to y 25 and the need group to y
                // -25.
                posTitle = textTitle.transform.localPosition;
                posTitle.y = 25;
                textTitle.transform.localPosition = posTitle;
                posTitle = needGroup.transform.localPosition;
                posTitle.y = -25f;
                needGroup.transform.localPosition = posTitle;
            }
            else if (!needGroup.activeSelf && giveGroup.activeSelf)//2 line - title-group_give
            {
                // With only the give group visible, the title goes to y 25 and the give group to y
                // -25.
                posTitle = textTitle.transform.localPosition;
                posTitle.y = 25;
                textTitle.transform.localPosition = posTitle;
                posTitle = giveGroup.transform.localPosition;
                posTitle.y = -25f;
                giveGroup.transform.localPosition = posTitle;
            }
            else
            {
                // With both groups visible, the title goes to y 55, the need group to y 15 and the
                // give group to y -40.
                posTitle = textTitle.transform.localPosition;
                posTitle.y = 55f;
                textTitle.transform.localPosition = posTitle;
                posTitle = needGroup.transform.localPosition;
                posTitle.y = 15f;
                needGroup.transform.localPosition = posTitle;
                posTitle = giveGroup.transform.localPosition;
                posTitle.y = -40f;
                giveGroup.transform.localPosition = posTitle;
            }

            gameObject.SetActive(true);
            // The flag stops UpdatePanel's calls to Show from adding the handler more than once.
            if (!resourcesChangedEventHandlerAssigned)
            {
                Player.I.event_resourcesAmountChanged += UpdatePanel;
                resourcesChangedEventHandlerAssigned = true;
            }
        }
        bool resourcesChangedEventHandlerAssigned = false;

        public void Hide()
        {
            // Unsubscribes only if Show subscribed, so Hide can be called at any time.
            if (resourcesChangedEventHandlerAssigned)
            {
                Player.I.event_resourcesAmountChanged -= UpdatePanel;
                resourcesChangedEventHandlerAssigned = false;
            }
            gameObject.SetActive(false);
        }

        //offset
        Vector3 posTitle = Vector3.zero;

        //Handler:
        private void UpdatePanel(ResourcesAmount ra = null)
        {
            // The event's argument is ignored. The panel is rebuilt from the stored data, which
            // recolors the need values against the new stock.
            Show(titleLabel, needLabel, giveLabel, need, give, _isObstacle);
        }

    }

}
