using UnityEngine;
using UnityEngine.UI;

namespace TimeManagerEngine
{
    public class CopyrightText : MonoBehaviour
    {
        public tk2dTextMesh copyrightText;
        public Text m_CopyrightText;

        void Start()
        {
            if (copyrightText)
            {
                copyrightText.text = ProjectSettings.I.copyright;
                // The tk2d mesh is only rebuilt with the new text once Commit is called.
                copyrightText.Commit();
            }
            else
            {
                // Replaces any Text assigned in the inspector with this GameObject's own Text; if
                // it has none, nothing is shown.
                m_CopyrightText = GetComponent<Text>();
                if (m_CopyrightText)
                {
                    m_CopyrightText.text = ProjectSettings.I.copyright;
                }
            }
        }
    }
}
