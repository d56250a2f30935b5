/*
 * Lets other code place, show or hide, and destroy one chain object; SetActive changes the
 * GameObject only when the requested state differs from activeSelf.
 */
using UnityEngine;

namespace Pelvevan.GouFei
{
    public class GF_Chain : MonoBehaviour
    {
        public void SetPosition(Vector3 position)
        {
            transform.position = position;
        }

        public void SetActive(bool active)
        {
            if (gameObject.activeSelf != active)
            {
                gameObject.SetActive(active);
            }
        }

        public void Destroy()
        {
            if (gameObject != null)
                GameObject.Destroy(gameObject);
        }


    }
}
