using System.Collections.Generic;
using UnityEngine;

namespace MiniShuttlecock
{
    public static class RigidbodyExtension
    {
        /// <summary>
        /// The flight of a body that starts at the transform's position with the given velocity
        /// and a constant force, under gravity and drag: one position per fixed step (of
        /// fixedDeltaTime times timeScale) until it comes down to groundHeight.
        /// </summary>
        public static Vector3[] CalculateMovement(Transform transform, float mass, float drag, float groundHeight, float timeScale, Vector3 velocity, Vector3 force)
        {
            const int MaxSteps = 2000;
            float dt = Time.fixedDeltaTime * timeScale;
            Vector3 position = transform.position;
            Vector3 acceleration = force / mass + Physics.gravity;
            List<Vector3> path = new List<Vector3>();
            for (int i = 0; i < MaxSteps; i++)
            {
                velocity += acceleration * dt;
                velocity *= Mathf.Clamp01(1f - drag * dt);
                position += velocity * dt;
                if (position.y <= groundHeight)
                {
                    position.y = groundHeight;
                    path.Add(position);
                    break;
                }
                path.Add(position);
            }
            return path.ToArray();
        }
    }
}
