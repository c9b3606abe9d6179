/*
 * Shows one short-lived info panel beside a map object: "no way", "no well" or a "not enough
 * resources" panel. Each Show method first calls HideAll and records the object in currObj.
 * ShowPanel then moves the shared panelsContainer above the object, keeps it inside the visible
 * area and restarts the hide countdown. Update counts that countdown down and hides everything
 * when it ends. Listeners are told through events when the no-way or resources panel appears.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace TimeManagerEngine
{
    [ExecuteInEditMode()]
    public class ActionPanelsManager : wqLocalSingletonBehaviour<ActionPanelsManager>
    {
        public GameObject panelsContainer, noWayPanel, noWellPanel, workPanel;

        public NoResourcesPanel[] noResourcesPanels;

        public event Action noWayPanelShowed_event;
        public event Action<ResourcesAmount> noResourcesPanelShowed_event;

        private Vector3 pos = Vector3.zero;
        private Vector3 panelOffset = new Vector3(0, 100, 0);

        public Vector3 PanelOffset { get { return panelOffset; } }

        private float timeToHide = 2.0f;
        private float currTimeToHide = 0.0f;

        private bool isAllHidden = true;

        public Vector2 NativeResolution;

        private BaseObject currObj;

        private List<int> neededResources = new List<int>();

        /// <summary>
        /// Returns false only while this object's panel is shown; HideAll sets currObj to null, so
        /// the result becomes true again afterwards.
        /// </summary>
        public bool IsCanShowInfo(BaseMapObject obj)
        {
            return currObj != obj;
        }

        void Update()
        {
            if (!isAllHidden)
            {
                // The countdown uses the game timer's delta time, so it runs at the game clock's
                // rate.
                currTimeToHide -= AppTimer.I.gameDTime;

                if (currTimeToHide <= 0.0f)
                {
                    HideAll();
                    isAllHidden = true;
                }
            }
        }

        public void ShowPanel_NoWell(BaseObject obj)
        {
            HideAll();
            currObj = obj;
            ShowPanel(obj, noWellPanel);
        }

        public void ShowPanel_NoWay(BaseObject obj)
        {
            HideAll();
            currObj = obj;
            ShowPanel(obj, noWayPanel);

            if (noWayPanelShowed_event != null)
            {
                noWayPanelShowed_event();
            }
        }

        /// <summary>
        /// Field-level loop counter, reused by both loops below.
        /// </summary>
        int i = 0;
        public void ShowPanel_NotEnoughResources(BaseObject obj, ResourcesAmount resNeed)
        {
            HideAll();
            currObj = obj;
            neededResources.Clear();

            // Collects every resource type the player has less of than needed. The four
            // worker-like types are inserted at the front and the others are appended, so they are
            // listed first. Example: short on wood and workers gives [worker, wood].
            for (i = 0; i < (int)ResourceType.Res_Count; i++)
            {
                if (Player.Instance.ResourcesHave[i] < resNeed[i])
                {
                    if (i == (int)ResourceType.Res_Worker || i == (int)ResourceType.Res_Fireman || i == (int)ResourceType.Res_Wizard || i == (int)ResourceType.Res_Humorist)
                    {
                        neededResources.Insert(0, i);
                    }
                    else
                        neededResources.Add(i);
                }
            }

            // The panel variant is picked by how many types are short. One short type uses element
            // 0 and two use element 1.
            NoResourcesPanel panel = noResourcesPanels[neededResources.Count - 1];
            for (i = 0; i < neededResources.Count; i++)
            {
                panel.icon[i].SetIcon((ResourceType)neededResources[i]);
                // Shows the shortfall, not the total. Need 5 and have 2 gives "3".
                panel.textValue[i].text = (resNeed[neededResources[i]] - Player.Instance.ResourcesHave[neededResources[i]]).ToString();
                panel.textValue[i].Commit();
            }

            if (noResourcesPanelShowed_event != null)
            {
                noResourcesPanelShowed_event(resNeed);
            }

            ShowPanel(obj, panel.gameObject);
        }

        public void ShowPanel(BaseObject obj, GameObject wnd)
        {
            // Target is the object's position plus panelOffset (100 units up), keeping the
            // container's own z.
            pos = obj.transform.position;
            pos += panelOffset;
            pos.z = panelsContainer.transform.position.z;

            panelsContainer.transform.position = CheckCorrectBorderPos(pos, wnd.GetComponent<PanelSize>());

            wnd.SetActive(true);
            isAllHidden = false;

            // Every show resets the countdown to the full 2 seconds.
            currTimeToHide = timeToHide;
        }

        public void HideAll()
        {
            currObj = null;

            noWayPanel.SetActive(false);
            noWellPanel.SetActive(false);

            foreach (NoResourcesPanel panel in noResourcesPanels)
            {
                panel.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Clamps the panel's centre so its edges stay inside a box. The box's half-height is
        /// NativeResolution.y/2 and its half-width is that value times the camera aspect. Example:
        /// y 768 and aspect 1.5 give a half-width of 576. A 200-wide panel at x -550 has its left
        /// edge at -650, so x becomes -476. The right check runs after the left one, so a panel
        /// wider than the box ends up aligned to the right edge.
        /// </summary>
        private Vector3 CheckCorrectBorderPos(Vector3 pos, PanelSize ps)
        {
            Debug.Log("CheckCorrectBorderPos  -  " + pos + "   " + ps.BaseSize);

            if (pos.x - ps.BaseSize.x / 2.0f < -NativeResolution.y / 2.0f * Camera.main.aspect)
            {
                pos.x = -NativeResolution.y / 2.0f * Camera.main.aspect + ps.BaseSize.x / 2.0f;
            }

            if (pos.x + ps.BaseSize.x / 2.0f > NativeResolution.y / 2.0f * Camera.main.aspect)
            {
                pos.x = NativeResolution.y / 2.0f * Camera.main.aspect - ps.BaseSize.x / 2.0f;
            }

            if (pos.y - ps.BaseSize.y / 2.0f < -NativeResolution.y / 2.0f)
            {
                pos.y = -NativeResolution.y / 2.0f + ps.BaseSize.y / 2.0f;
            }

            if (pos.y + ps.BaseSize.y / 2.0f > NativeResolution.y / 2.0f)
            {
                pos.y = NativeResolution.y / 2.0f - ps.BaseSize.y / 2.0f;
            }

            return pos;
        }
    }
}
