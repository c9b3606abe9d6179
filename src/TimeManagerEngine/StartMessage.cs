/*
 * A start-of-level message window. When other windows are open, its OK button hides it through the
 * window manager. Otherwise the button only deactivates it and resumes game time. Hiding through
 * the manager calls OnStartHide, which resumes time and starts the linked timer.
 */
using DG.Tweening;
using UnityEngine;


namespace TimeManagerEngine
{
    public class StartMessage : wqWindowCustomClip
    {
        public TestTimer Timer;

        public void OnButtonOk_Click()
        {
            if (!GameGUIManager.I.windowManager.isContainersEmpty())
            {
                GameGUIManager.Instance.windowManager.HideWnd(this);
                print(".isContainersEmpt");
            }
            else
            {
                gameObject.SetActive(false);
                AppTimer.Instance.gameTimeScale = 1;
                print("NOT.isContainersEmpt");
            }
        }

        protected override void OnStartHide()
        {
            base.OnStartHide();
            AppTimer.Instance.gameTimeScale = 1;
            Timer.StartTimer();
        }
    }
}
