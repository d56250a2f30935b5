/*
 * Abstract collider base that MiniShuttlecockData resets and ticks by hand, plus the hit record
 * Intersect fills with direction, distance and angle.
 */
using UnityEngine;

namespace MiniShuttlecock
{
    public abstract class ShuttleCollider : MonoBehaviour
    {
        public string Key;

        public abstract void ResetData();

        public abstract void OnUpdate();
    }

    public class ShuttleColliderData
    {
        public ShuttleCollider Collider;
        public EDirection Direction;
        public float Distance;
        public float Angle;
    }
}
