/*
 * Geometry and UI helpers for the shuttlecock game. They classify where a point lies relative to
 * an origin, measure a clockwise bearing from world up, replace a component with a fresh instance,
 * and convert screen points into a rect's local space. The direction and angle methods are
 * instance methods, so callers need a component instance to use them.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace MiniShuttlecock
{
    public class MiniShuttleUtils : MonoBehaviour
    {
        //获取方向
        public EDirection GetDirection(Transform self, Vector3 position)
        {
            EDirection dir = EDirection.None;

            // The offset is projected onto self's own right and up axes, so rotating self changes
            // the answer. A point exactly on either axis matches no quadrant and stays None. For
            // an unrotated self at the origin, (2,-3,0) gives 2 and -3, hence RightDown.
            Vector3 forward = self.TransformDirection(Vector3.right);
            Vector3 right = self.TransformDirection(Vector3.up);
            float forwardAngle = Vector3.Dot(forward, position - self.position);
            float rightAngle = Vector3.Dot(right, position - self.position);

            if (forwardAngle < 0 && rightAngle < 0)
            {
                dir = EDirection.LeftDown;
            }
            else if (forwardAngle < 0 && rightAngle > 0)
            {
                dir = EDirection.LeftUp;
            }
            else if (forwardAngle > 0 && rightAngle < 0)
            {
                dir = EDirection.RightDown;
            }
            else if (forwardAngle > 0 && rightAngle > 0)
            {
                dir = EDirection.RightUp;
            }
            return dir;
        }
        public EDirection GetDirection(Vector3 self, Vector3 position)
        {
            EDirection dir = EDirection.None;

            // World axes are used here, and the horizontal sign is checked first. Any nonzero x
            // offset yields Left or Right, and Up or Down comes out only when x is exactly zero.
            // For example, an offset of (3,5,0) gives Right, (0,-4,0) gives Down, and no offset
            // gives None.
            Vector3 forward = Vector3.right;
            Vector3 right =Vector3.up;
            float forwardAngle = Vector3.Dot(forward, position - self);
            float rightAngle = Vector3.Dot(right, position - self);

            if (forwardAngle == 0 && rightAngle == 0)
            {
                dir = EDirection.None;
            }
            if (forwardAngle < 0)
            {
                dir = EDirection.Left;
            }
            else if (forwardAngle > 0)
            {
                dir = EDirection.Right;
            }
            else if (rightAngle < 0)
            {
                dir = EDirection.Down;
            }
            else if (rightAngle > 0)
            {
                dir = EDirection.Up;
            }
            else if (forwardAngle < 0 && rightAngle < 0)
            {
                dir = EDirection.LeftDown;
            }
            else if (forwardAngle < 0 && rightAngle > 0)
            {
                dir = EDirection.LeftUp;
            }
            else if (forwardAngle > 0 && rightAngle < 0)
            {
                dir = EDirection.RightDown;
            }
            else if (forwardAngle > 0 && rightAngle > 0)
            {
                dir = EDirection.RightUp;
            }

            return dir;
        }

        /// <summary>
        /// 添加组建
        /// </summary>
        /// <typeparam name="T">Component</typeparam>
        /// <param name="GO"></param>
        /// <returns></returns>
        public static T AddComponent<T>(GameObject GO) where T : Component
        {
            // Every existing T is destroyed before the new one is added, including subclasses of
            // T, which GetComponents also matches. Destroy takes effect at the end of the frame,
            // so the old instances remain findable until then.
            if (GO != null)
            {
                T[] ts = GO.GetComponents<T>();
                for (int i = 0; i < ts.Length; i++)
                {
                    if (ts[i] != null)
                    {
                        UnityEngine.Object.Destroy(ts[i]);
                    }
                }
            }
            return GO.AddComponent<T>();
        }

        /// <summary>
        /// 获取座位角度以transform为原点
        /// </summary>
        /// <param name="Self"></param>
        /// <param name="Target"></param>
        /// <returns></returns>
        public float VectorAngle(Transform Self, Vector3 Target)
        {
            return VectorAngle(Self.position, Target);
        }
        /// <summary>
        /// 获取座位角度以 Self为原点
        /// </summary>
        /// <param name="Self"></param>
        /// <param name="Target"></param>
        /// <returns></returns>
        public float VectorAngle(Vector3 Self, Vector3 Target)
        {
            // Vector3.Angle is unsigned (0 to 180), so the x sign picks the side. For example,
            // (1,0,0) gives 90, (-1,0,0) gives 360-90 = 270, and straight down gives 180. Straight
            // up gives 360 rather than 0, because its dot product is 0.
            Vector3 offset = Target - Self;
            float angle = Vector3.Angle(offset, Vector3.up);
            float dot = Vector3.Dot(Vector3.right, offset);
            return dot > 0 ? angle : 360 - angle;
        }
        public Vector2 ScreenToCanvas(Vector2 screen, RectTransform canvas)
        {
            // The point comes back in canvas's local space, using Camera.main as the event camera.
            // The utility's bool result is not checked.
            RectTransformUtility.ScreenPointToLocalPointInRectangle(canvas,
                 screen, Camera.main, out Vector2 pos);
            return pos;
        }
    }
}
