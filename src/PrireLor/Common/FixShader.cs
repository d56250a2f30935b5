/*
 * Adds one FixShader component to a GameObject, and does so only while the static InEditor flag is
 * true.
 */
using UnityEngine;

namespace PrireLor.Common
{
    public class FixShader : MonoBehaviour
    {
        static bool InEditor = false;

        public static void Register(GameObject go)
        {
            if (InEditor)
            {
                FixShader fs = go.GetComponent<FixShader>();

                if (fs == null) go.AddComponent<FixShader>();
            }
        }
    }
}
