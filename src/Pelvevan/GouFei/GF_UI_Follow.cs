using UnityEngine;

namespace Pelvevan.GouFei
{
    /// <summary>
    /// Keeps this UI element at the screen position of its target, as seen by its camera.
    /// </summary>
    public class GF_UI_Follow : MonoBehaviour
    {
        public Camera m_camera;
        public Transform m_target;

        private void LateUpdate()
        {
            if (m_camera == null || m_target == null)
            {
                return;
            }
            transform.position = m_camera.WorldToScreenPoint(m_target.position);
        }
    }
}
