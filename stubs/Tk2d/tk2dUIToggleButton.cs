// Stand-in for 2D Toolkit: a toggle button. Only the player's toggle (the host's Toggle) sends
// the toggle message; setting IsOn from code does not.
using UnityEngine;

public class tk2dUIToggleButton : MonoBehaviour
{
    [SerializeField] private bool isOn = false;
    public GameObject sendMessageTarget;
    public string onToggleMessage = "";

    public bool IsOn
    {
        get { return isOn; }
        set { isOn = value; }
    }

    // The player flips the button; ignored while the button takes no input.
    public void Toggle()
    {
        if (!tk2dUIManager.TakesInput(this))
        {
            return;
        }
        isOn = !isOn;
        tk2dUIManager.Send(sendMessageTarget, onToggleMessage, this);
    }
}
