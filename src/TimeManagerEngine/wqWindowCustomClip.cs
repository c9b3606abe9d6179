/*
 * A window that a wqWindowManager shows and hides. The manager activates it and, a frame later,
 * calls OnStartShow; after showTime (when the show is animated) it calls OnFinishShow. Hiding calls
 * OnStartHide and deactivates it.
 */
using UnityEngine;

namespace TimeManagerEngine
{
    public class wqWindowCustomClip : MonoBehaviour
    {
        public float showTime = 0.3f;

        protected virtual void Awake()
        {
        }

        protected virtual void OnStartShow()
        {
        }

        protected virtual void OnFinishShow()
        {
        }

        protected virtual void OnStartHide()
        {
        }

        internal void StartShow()
        {
            OnStartShow();
        }

        internal void FinishShow()
        {
            OnFinishShow();
        }

        internal void StartHide()
        {
            OnStartHide();
        }
    }
}
