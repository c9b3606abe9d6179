/*
 * Holds a world-space rectangle of inspector-set size centred on this object for other code to
 * read, and draws it as a cyan wire box while the object is selected in the editor.
 */
using UnityEngine;


namespace braneLio {
    public class BoundingBox2D : MonoBehaviour {

        [SerializeField]
        [HideInInspector]
        private Bounds m_BoundingBox;

        [SerializeField]
        private Vector2 m_Size;

        [SerializeField]
        private tk2dCamera mainCamera;

        [SerializeField]
        private Transform backgroundTransform;

        public Bounds BoundingBox {
            get { return m_BoundingBox; }
        }

        void Awake() {
            // Built once here, so moving the object later leaves the stored bounds where they
            // were.
            m_BoundingBox = new Bounds(gameObject.transform.position, m_Size);
        }

        void OnDrawGizmosSelected() {
            Gizmos.color = Color.cyan;
            Gizmos.DrawWireCube(gameObject.transform.position, m_Size);
        }
    }
}
