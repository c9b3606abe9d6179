/*
 * Holds icon and value text arrays and a panel size, with no behaviour of its own.
 */
using UnityEngine;

namespace TimeManagerEngine
{
    public class NoResourcesPanel : MonoBehaviour
    {
        public GameIconView[] icon;
        public tk2dTextMesh[] textValue;

        public Vector2 PanelSise;
    }
}
