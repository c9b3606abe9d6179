// Stand-in for 2D Toolkit: a scrollbar (slider) holding a value from 0 to 1. Only the player's
// slide (the host's Slide) sends the scroll message; setting Value from code does not.
using UnityEngine;

public class tk2dUIScrollbar : MonoBehaviour
{
    [SerializeField] private float percent = 0;
    public GameObject sendMessageTarget;
    public string onScrollMessage = "";

    public float Value
    {
        get { return percent; }
        set { percent = tk2dUIProgressBar.Clamp01(value); }
    }

    // The player slides the bar to this value; ignored while the scrollbar takes no input.
    public void Slide(float value)
    {
        if (!tk2dUIManager.TakesInput(this))
        {
            return;
        }
        Value = value;
        tk2dUIManager.Send(sendMessageTarget, onScrollMessage, this);
    }
}
