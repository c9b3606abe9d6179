/*
 * Holds Android and iOS link strings, editable in the inspector; a click opens the one for the
 * platform (the iOS link on Apple platforms, the Android link elsewhere).
 */
using UnityEngine;

public class OurGameButtton : MonoBehaviour 
{

    public string AbdroidLink = "https://store.example/android/developer-games";
    public string IOSLink = "https://store.example/ios/developer-games";

    public void OnBtnClick()
    {
        Application.OpenURL(Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer ? IOSLink : AbdroidLink);
    }
}
