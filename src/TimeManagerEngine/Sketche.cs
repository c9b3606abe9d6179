/*
 * One sketch of the art gallery: opening shows it, closing and deactivating hide it.
 */
using UnityEngine;

namespace TimeManagerEngine
{
    public class Sketche : MonoBehaviour
    {
        public void OpenSketch()
        {
            gameObject.SetActive(true);
        }

        public void CloseSketch()
        {
            gameObject.SetActive(false);
        }

        public void DeactivateGO()
        {
            gameObject.SetActive(false);
        }
    }
}
