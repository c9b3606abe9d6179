/*
 * Keeps static Android and iOS app key strings next to a static parameterless Init method, with no
 * instance state.
 */
using UnityEngine;

namespace TimeManagerEngine
{
    public class AppodealController
    {
        [SerializeField]
        private static string m_AndroidAppKey = "YOUR_ANDROID_APP_KEY";
        [SerializeField]
        private static string m_iOSAppKey = "YOUR_IOS_APP_KEY";

	    public static void Init()
	    {
	    }
    }
}
