/*
 * Sets the attached text to the localized string for stringId once, at Start. It prefers a tk2d
 * text mesh and falls back to a Unity UI Text; with neither, nothing happens.
 */
using UnityEngine;
using UnityEngine.UI;

namespace TimeManagerEngine
{
    public class LocalizationItem : MonoBehaviour
    {
        public string stringId;

        // Use this for initialization
        private void Start()
        {
            tk2dTextMesh text = GetComponent<tk2dTextMesh>();
            if (text != null)
            {
                text.text = LocalizationManager.GetLocalizedString(stringId);
                // tk2d text meshes rebuild only on Commit.
                text.Commit();
            }
            else
            {
                UnityEngine.UI.Text textUi = GetComponent<UnityEngine.UI.Text>();
                if (textUi)
                {
                    textUi.text = LocalizationManager.GetLocalizedString(stringId);
                }
            }
        }
    }
}
