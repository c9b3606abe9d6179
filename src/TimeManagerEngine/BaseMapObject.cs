using System.Collections.Generic;
using UnityEngine;

namespace TimeManagerEngine
{
    // A map object: a click on it goes to the game logic, the pointer over it shows its info panel
    // and the paths to it.
    public class BaseMapObject : BaseObject
    {
        public int additionalInfo_1;
        public int additionalInfo_2;
        public tk2dSpriteCollectionData objectsAtlas;
        public tk2dSprite spriteObject;
        public Vector3 spawnPoint;
        public List<WorkPoint> workPoints = new List<WorkPoint>();

        private bool hovered;

        private void Start()
        {
            if (uiItem == null)
            {
                return;
            }
            uiItem.OnClick += HandleClick;
            uiItem.OnHoverOver += HandleHoverOver;
            uiItem.OnHoverOut += HandleHoverOut;
        }

        private void HandleClick()
        {
            GameLogicManager.I.OnObjectClicked(this);
        }

        private void HandleHoverOver()
        {
            hovered = true;
            if (ActionPanelsManager.I.IsCanShowInfo(this))
            {
                InfoPanelManager.I.ShowInfoPanel(this);
            }
            PathesUtility.I.HighlightPathesForObject(this);
        }

        private void HandleHoverOut()
        {
            hovered = false;
            InfoPanelManager.I.HideInfoPanel();
            PathesUtility.I.HighlightPathesForObject(null);
        }

        // An object that goes away under the pointer leaves it.
        private void OnDisable()
        {
            if (hovered && InfoPanelManager.Inited && PathesUtility.Inited)
            {
                HandleHoverOut();
            }
        }

        protected virtual void Update()
        {
        }
    }
}
