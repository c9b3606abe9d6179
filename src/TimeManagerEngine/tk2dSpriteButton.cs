/*
 * A sprite button whose state shows as its sprite (one sprite name per state) and decides whether
 * the button's tk2dUIItem takes clicks: a disabled button takes none.
 */
using UnityEngine;

namespace TimeManagerEngine
{
    [RequireComponent(typeof(tk2dUIItem))]
    public class tk2dSpriteButton : MonoBehaviour
    {
        public enum eButtonState
        {
            kNormal,
            kDisabled,
            Mute,
            Unmute
        }

        public tk2dBaseSprite sprite;
        public string[] stateSprites = new string[4];

        private eButtonState buttonState = eButtonState.kNormal;

        public eButtonState ButtonState
        {
            get { return buttonState; }
            set
            {
                buttonState = value;
                GetComponent<tk2dUIItem>().enabled = value != eButtonState.kDisabled;
                if (sprite != null && !string.IsNullOrEmpty(stateSprites[(int)value]))
                {
                    sprite.SetSprite(stateSprites[(int)value]);
                }
            }
        }
    }
}
