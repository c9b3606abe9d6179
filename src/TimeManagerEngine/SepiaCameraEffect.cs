/*
 * Unity calls OnRenderImage on a camera's components after rendering; Blit copies the rendered
 * image to the destination through the sepia material.
 */
using UnityEngine;

namespace TimeManagerEngine
{
    public class SepiaCameraEffect : MonoBehaviour
    {
        [SerializeField]
        private Material m_SepiaMaterial;

        public void OnRenderImage(RenderTexture source, RenderTexture destination)
        {
            if (m_SepiaMaterial == null) return;

            Graphics.Blit(source, destination, m_SepiaMaterial);
        }
    }
}
