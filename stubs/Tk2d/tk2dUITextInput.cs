// Stand-in for 2D Toolkit: a text input field with its text and the text shown while it is empty.
using UnityEngine;

public class tk2dUITextInput : MonoBehaviour
{
    [SerializeField] private string text = "";
    public string emptyDisplayText = "";

    public string Text
    {
        get { return text; }
        set { text = value ?? ""; }
    }
}
