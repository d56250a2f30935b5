/*
 * Camera extension helpers that convert points between world and screen space and measure how many
 * screen pixels one world unit covers at a point.
 */
using UnityEngine;

namespace PrireLor.Common
{
    public static class GTransform
    {
        public static Vector3 World2ScreenPos(this Vector3 pos, Camera cam)
        {
            return cam.WorldToScreenPoint(pos);
        }

        public static Vector3 Screen2WorldPos(this Vector3 pos, Camera cam)
        {
            return cam.ScreenToWorldPoint(pos);
        }

        /// <summary>
        /// Projects pos and a point one unit along the camera's right axis, then takes their 2D
        /// screen distance; if that unit spans 50 pixels, the result is 50.
        /// </summary>
        public static float World2ScreenScale(Vector3 pos, Camera cam)
        {
            Vector3 uiPos1 = World2ScreenPos(pos, cam);
            Vector3 uiPos2 = World2ScreenPos(cam.transform.right + pos, cam);

            float scale = Vector2.Distance(uiPos1, uiPos2);

            return scale;
        }

        public static float Screen2WorldScale(Vector3 pos, Camera cam)
        {
            var pos1 = Screen2WorldPos(pos, cam);
            var scale = World2ScreenScale(pos1, cam);
            // The inverse of the pixel scale: 50 pixels per unit gives 0.02 world units per pixel.
            return 1.0f/scale;
        }
    }
}
