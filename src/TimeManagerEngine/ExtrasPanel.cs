/*
 * Extras menu whose buttons tell the single-window manager to switch to the music or art window by
 * name, or to hide this panel.
 */
using UnityEngine;

namespace TimeManagerEngine
{
    public class ExtrasPanel : wqWindowCustomClip
    {
        public void OnMusicBtnClick()
        {
            // Both switch buttons pass the same three flags and differ only in the window name.
            wqLocalSingletonBehaviour<wqSingleWindowManager>.Instance.wndManager.ChangeWndTo("MusicPanel", true, true, true);
        }
        public void OnArtBtnClick()
        {
            wqLocalSingletonBehaviour<wqSingleWindowManager>.Instance.wndManager.ChangeWndTo("ArtPanel", true, true, true);
        }
        public void OnCloseBtnClick()
        {
            wqLocalSingletonBehaviour<wqSingleWindowManager>.Instance.wndManager.HideWnd(this, true, false);
        }
    }
}
