/*
 * Achievement window that hides the shared achievement description popup both when it starts
 * showing and when closed with OK, so a popup does not stay over the panel.
 */
using UnityEngine;


namespace TimeManagerEngine
{
    public class AchievementsPanel : wqWindowCustomClip
    {
        protected override void OnStartShow()
        {
            base.OnStartShow();
            wqLocalSingletonBehaviour<AchievementDescription>.Instance.Hide();
        }

		public void OnButtonOk_Clicked()
		{
		    if (Application.loadedLevelName.Equals("MetaMap"))
		    {
		    }
            
		    wqLocalSingletonBehaviour<AchievementDescription>.Instance.Hide();
			wqLocalSingletonBehaviour<wqSingleWindowManager>.Instance.wndManager.HideWnd(this, true, false);
		}
    }
}
