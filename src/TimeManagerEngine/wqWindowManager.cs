/*
 * Shows and hides the windows placed under it, found by their object's name. Shown windows are
 * kept in order; ChangeWndTo replaces the top one, HideAll closes them all. The shadow, when set,
 * stays on while a modal window is shown.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace TimeManagerEngine
{
    public class wqWindowManager : MonoBehaviour
    {
        public GameObject shadow;

        /// <summary>
        /// Shown windows, oldest first; modalWindows holds the modal subset of them.
        /// </summary>
        private List<wqWindowCustomClip> containers = new List<wqWindowCustomClip>();
        private List<wqWindowCustomClip> modalWindows = new List<wqWindowCustomClip>();

        private wqWindowCustomClip FindWnd(string wndName)
        {
            // Searches inactive children too, since hidden windows are deactivated. When two
            // windows share a name, the first in hierarchy order is used.
            wqWindowCustomClip wnd = GetComponentsInChildren<wqWindowCustomClip>(true).FirstOrDefault(w => w.gameObject.name == wndName);
            if (wnd == null)
            {
                Debug.LogError("wqWindowManager: no window " + wndName);
            }
            return wnd;
        }

        public void ShowWnd(string wndName, bool animated = true, bool hideOthers = false, bool modal = true)
        {
            wqWindowCustomClip wnd = FindWnd(wndName);
            if (wnd == null)
            {
                return;
            }
            // HideAll runs before the shown check, so with hideOthers a window that is already
            // shown is closed and then shown again.
            if (hideOthers)
            {
                HideAll(animated);
            }
            // A window that is already shown is left as is, so showing it twice starts no second
            // show.
            if (containers.Contains(wnd))
            {
                return;
            }
            containers.Add(wnd);
            if (modal)
            {
                modalWindows.Add(wnd);
            }
            wnd.gameObject.SetActive(true);
            UpdateShadow();
            StartCoroutine(Showing(wnd, animated));
        }

        private IEnumerator Showing(wqWindowCustomClip wnd, bool animated)
        {
            // Waits one frame after activation. If the window was hidden within that frame,
            // neither show callback runs.
            yield return null;
            if (!containers.Contains(wnd))
            {
                yield break;
            }
            wnd.StartShow();
            if (animated)
            {
                yield return new WaitForSeconds(wnd.showTime);
            }
            // Checked again after showTime, so a window hidden during its animation gets no
            // OnFinishShow.
            if (containers.Contains(wnd))
            {
                wnd.FinishShow();
            }
        }

        public void HideWnd(wqWindowCustomClip wnd, bool animated = true, bool keepShadow = false)
        {
            // Remove returns false for a window that is not shown, so hiding it twice, or hiding
            // an unknown name, does nothing.
            if (wnd == null || !containers.Remove(wnd))
            {
                return;
            }
            modalWindows.Remove(wnd);
            wnd.StartHide();
            wnd.gameObject.SetActive(false);
            // ChangeWndTo passes true here, and the ShowWnd that follows then updates the shadow.
            if (!keepShadow)
            {
                UpdateShadow();
            }
        }

        public void HideWnd(string wndName, bool animated = true, bool keepShadow = false)
        {
            HideWnd(FindWnd(wndName), animated, keepShadow);
        }

        public void ChangeWndTo(string wndName, bool animated = true, bool hideCurrent = true, bool modal = true)
        {
            if (hideCurrent && containers.Count > 0)
            {
                // Hides the most recently shown window. For example, with A and then B shown,
                // ChangeWndTo("C") leaves A and C.
                HideWnd(containers[containers.Count - 1], animated, true);
            }
            ShowWnd(wndName, animated, false, modal);
        }

        public void HideAll(bool animated = false)
        {
            // Walks a copy because HideWnd removes from containers.
            foreach (wqWindowCustomClip wnd in containers.ToList())
            {
                HideWnd(wnd, animated);
            }
        }

        public bool isContainersEmpty()
        {
            return containers.Count == 0;
        }

        private void UpdateShadow()
        {
            if (shadow != null)
            {
                // Only modal windows turn the shadow on.
                shadow.SetActive(modalWindows.Count > 0);
            }
        }
    }
}
