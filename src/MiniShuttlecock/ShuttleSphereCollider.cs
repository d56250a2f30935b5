/*
 * Circular shuttle collider that registers itself with the game data on Start. In the editor, it
 * draws its radius in m_Color, plus red circles at Radius ± FaultValue when FaultValue is nonzero.
 */
using UnityEngine;

namespace MiniShuttlecock
{
    public class ShuttleSphereCollider : ShuttleCollider
    {

        private Transform m_Transform;
        public float Radius = 0f;
        public float FaultValue;
        [Space(10)]
        public float minAngle = 0;
        public float maxAngle;
        //精度
        private float m_Theta = 0.1f;
        public Color m_Color = Color.green;

        void Start()
        {
            MiniShuttleGameMgr.Instance.GameData.AddShuttleCollider(this);
            m_Transform = GetComponent<Transform>();
        }

        /// <summary>
        /// Draws in local space through localToWorldMatrix, so the circles follow the object's
        /// position, rotation and scale. The original matrix and colour are restored afterwards.
        /// </summary>
        void OnDrawGizmos()
        {
            if (!enabled) return;
            if (m_Transform == null)
                m_Transform = GetComponent<Transform>();
            // The step is clamped so the angle loop always advances and ends.
            if (m_Theta < 0.0001f)
                m_Theta = 0.0001f;
            Matrix4x4 defaultMatrix = Gizmos.matrix;
            //使用矩阵变换
            Gizmos.matrix = m_Transform.localToWorldMatrix;
            Color defaultColor = Gizmos.color;
            for (int i = 0; i < 3; i++)
            {
                float Radius = 0;
                if (i == 0)
                {
                    Gizmos.color = m_Color;
                    Radius = this.Radius;
                }
                else if (i == 1)
                {
                    if (FaultValue == 0)
                        continue;
                    Gizmos.color = Color.red;
                    Radius = this.Radius + FaultValue;
                }
                else if (i == 2)
                {
                    if (FaultValue == 0)
                        continue;
                    Gizmos.color = Color.red;
                    Radius = this.Radius - FaultValue;
                }
                Vector3 beginPoint = Vector3.zero;
                Vector3 firstPoint = Vector3.zero;
                // With the default 0.1 step, roughly 63 points are placed around the circle. Each
                // point after the first is joined to the one before it.
                for (float theta = 0; theta < 2 * Mathf.PI; theta += m_Theta)
                {
                    float x = Radius * Mathf.Cos(theta);
                    float y = Radius * Mathf.Sin(theta);
                    Vector3 endPoint = new Vector3(x, y, 0);
                    if (theta == 0)
                    {
                        firstPoint = endPoint;
                    }
                    else
                    {
                        Gizmos.DrawLine(beginPoint, endPoint);
                    }
                    beginPoint = endPoint;
                }

                // Joins the last point back to the first to close the gap left by the step size.
                Gizmos.DrawLine(firstPoint, beginPoint);
            }

            Gizmos.color = defaultColor;
            Gizmos.matrix = defaultMatrix;
        }

        public override void ResetData()
        {
        }

        public override void OnUpdate()
        {
        }
    }
}
