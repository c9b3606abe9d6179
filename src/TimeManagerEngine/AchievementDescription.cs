/*
 * Shows a localized title and body for an achievement element in a panel placed above or below
 * that element, and hides the panel again. Show fills and commits both labels, then moves this
 * object to the element before it activates the panel.
 */
using System;
using DG.Tweening;
using UnityEngine;

namespace TimeManagerEngine
{
    public class AchievementDescription : wqLocalSingletonBehaviour<AchievementDescription>
    {
        public tk2dTextMesh titleLabel;
        public tk2dTextMesh bodyLabel;
        public GameObject panel;

        private const float ACHIEVEMENT_DESCRIPTION_Y_OFFSET = 180.0f;

        private Vector3 targetPos = Vector3.zero;
        private string strTitle = string.Empty;
        private string strBody = string.Empty;

        public void Show(AchievementElement targetObj, Single offsetDirection)
        {
            GameConsts.GetTrophieStrings(targetObj.type, out strTitle, out strBody);

            titleLabel.text = LocalizationManager.GetLocalizedString(strTitle);
            titleLabel.Commit();
            bodyLabel.text = LocalizationManager.GetLocalizedString(strBody);
            bodyLabel.Commit();

            targetPos = targetObj.transform.position;
            targetPos.z = transform.position.z;
            // The direction scales the fixed 180-unit gap, so 1 places the panel 180 units above
            // the element and -1 places it 180 units below. The z value is kept from this object,
            // so its draw depth does not change.
            targetPos.y += offsetDirection * ACHIEVEMENT_DESCRIPTION_Y_OFFSET;
            transform.position = targetPos;

            panel.SetActive(true);
        }

        public void Hide()
        {
            panel.SetActive(false);
        }
    }
}
