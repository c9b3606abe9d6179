using TimeManagerEngine;
using UnityEngine;
using UnityEngine.UI;

public class CreditsCopyright : MonoBehaviour
{
    public Text ThisText;

    private void Start()
    {
        ThisText.text = ProjectSettings.I.copyright;
    }
}
