// Stand-in for 2D Toolkit: a UI item (a button). Each input raises its event and then sends its
// message, when one is named, to the send-message target with the item as argument.
// Press, Release, Click, HoverOver and HoverOut are the host's input; an item that takes no
// input (disabled, inactive, or the UI manager disabled) ignores them, and all but HoverOut reach
// it only when its collider is the nearest hit at the pointer. SimulateClick clicks directly.
using System;
using UnityEngine;

public class tk2dUIItem : MonoBehaviour
{
    public event Action OnDown;
    public event Action OnUp;
    public event Action OnClick;
    public event Action OnRelease;
    public event Action OnHoverOver;
    public event Action OnHoverOut;

    public GameObject sendMessageTarget;
    public string onDownMessage = "";
    public string onClickMessage = "";
    public string onReleaseMessage = "";

    public void SimulateClick()
    {
        if (tk2dUIManager.TakesInput(this))
        {
            FireClick();
        }
    }

    public bool Press()
    {
        if (!tk2dUIManager.TakesPointer(this))
        {
            return false;
        }
        Fire(OnDown, onDownMessage);
        return true;
    }

    public bool Release()
    {
        if (!tk2dUIManager.TakesPointer(this))
        {
            return false;
        }
        Fire(OnUp, null);
        Fire(OnRelease, onReleaseMessage);
        return true;
    }

    public bool Click()
    {
        if (!tk2dUIManager.TakesPointer(this))
        {
            return false;
        }
        FireClick();
        return true;
    }

    private void FireClick()
    {
        Fire(OnDown, onDownMessage);
        Fire(OnUp, null);
        Fire(OnClick, onClickMessage);
        Fire(OnRelease, onReleaseMessage);
    }

    public bool HoverOver()
    {
        if (!tk2dUIManager.TakesPointer(this))
        {
            return false;
        }
        Fire(OnHoverOver, null);
        return true;
    }

    public bool HoverOut()
    {
        if (!tk2dUIManager.TakesInput(this))
        {
            return false;
        }
        Fire(OnHoverOut, null);
        return true;
    }

    private void Fire(Action handler, string message)
    {
        if (handler != null)
        {
            handler();
        }
        tk2dUIManager.Send(sendMessageTarget, message, this);
    }
}
