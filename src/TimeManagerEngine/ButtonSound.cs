/*
 * Plays the button-click sound whenever the tk2dUIItem on the same GameObject is clicked; Awake
 * subscribes to its OnClick, so that component must be present.
 */
using UnityEngine;

namespace TimeManagerEngine
{
    public class ButtonSound : MonoBehaviour
    {
        tk2dUIItem item;

        void Awake()
        {
            item = GetComponent<tk2dUIItem>();
            item.OnClick += OnClick;
        }

        void OnClick()
        {
            wqGlobalSingletonBehaviour<AudioManager>.I.PlaySound(AudioClipId.sound_btn_click, 0f);
        }
    }
}
