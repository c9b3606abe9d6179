/*
 * Holds Android and iOS link strings, editable in the inspector, alongside a click handler with an
 * empty body.
 */
using UnityEngine;

public class OurGameButtton : MonoBehaviour 
{

    public string AbdroidLink = "https://store.example/android/developer-games";
    public string IOSLink = "https://store.example/ios/developer-games";

    public void OnBtnClick()
    {
    }
}
