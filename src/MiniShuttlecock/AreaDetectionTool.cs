using UnityEngine;

namespace MiniShuttlecock
{
    /// <summary>
    /// Tests points against an annular sector around the object plus posOffset. Angles come from
    /// Utils.VectorAngle, and the mirrored sector is reflected as 360 minus each bound.
    /// </summary>
    public class AreaDetectionTool : MonoBehaviour
    {
        public string Key;
        /// <summary>
        /// 最小角度，范围10-180
        /// </summary>
        public float minAngle;
        /// <summary>
        /// 最大角度，范围180-359
        /// <para>输入的范围大于180时，对应的mminangle和mmaxangle换算和镜像公式会有变化</para>
        /// </summary>
        public float maxAngle = 360;
        /// <summary>
        /// 最大半径范围
        /// </summary>
        public float Radius = 6;
        /// <summary>
        /// 最小半径范围
        /// </summary>
        public float innerRadius = 3;
        public int Segments = 60;
        public Color color;
        public Vector3 posOffset;
        public bool IsMirror;
        public float MirrorMinAngle;
        public float MirrorMaxAngle;
        /// <summary>
        /// Returns null unless the distance lies in [innerRadius, Radius] inclusive and the angle
        /// falls inside the active range.
        /// </summary>
        public ShuttleColliderData Intersect(Vector3 target)
        {
            ShuttleColliderData data = null;
            Vector3 sourcepos = transform.position + posOffset;
            float targetdis = Vector3.Distance(sourcepos, target);
            if (targetdis >= innerRadius && targetdis <= Radius)
            {
                float angle = MiniShuttleGameMgr.Instance.Utils.VectorAngle(sourcepos, target);
                // This normalises minAngle and maxAngle in place and refreshes the mirror bounds,
                // so inspector edits take effect on the next test.
                DataConvert();
                float minangle = minAngle;
                float maxangle = maxAngle;
                // A wrapped range is unrolled. For example, min 10 and the default max 360 give
                // max 0 after %360, which becomes 360 here. A target angle past 0 is then tried
                // unrolled too, so min 300 and max 30 take an angle of 10 as 370.
                if (maxAngle < minAngle) { maxangle = maxAngle + 360; }
                if ((IsMirror == false && (angle >= minangle && angle <= maxangle || angle + 360 <= maxangle))
                    || (IsMirror == true && (angle >= MirrorMinAngle && angle <= MirrorMaxAngle || angle + 360 <= MirrorMaxAngle)))
                {
                     data = new ShuttleColliderData();
                    data.Direction = MiniShuttleGameMgr.Instance.Utils.GetDirection(sourcepos, target);
                    data.Distance = targetdis;
                    data.Angle = angle;
                }
            }
            return data;
        }
        void DataConvert()
        {
            maxAngle %= 360;
            minAngle %= 360;
            if (IsMirror)
            {
                // The mirror reflects the bounds. Min 30 and max 90 give 270..330, min 180 and the
                // default max 360 (0 after %360) give 0..180, while min 300 and max 30 give
                // 330..60, which then becomes 330..420.
                MirrorMinAngle = (360f - maxAngle) % 360;
                MirrorMaxAngle = 360f-minAngle;
                if (MirrorMinAngle > MirrorMaxAngle)
                {
                    MirrorMaxAngle += 360;
                }
            }
        }
        void OnDrawGizmos()
        {
            // The loop steps by 2, so this yields Segments+1 arc points and Segments line pieces.
            int vertactLenth = 2 * Segments + 2;
            DataConvert();


            float _maxAngle = maxAngle;
            float _minAngle = minAngle;
            if(IsMirror)
            {
                _maxAngle = MirrorMaxAngle;
                _minAngle = MirrorMinAngle % 360;
            }

            // A max of 0 is read as 360, because %360 turns a full circle into 0.
            float totalAngle = (Mathf.PI / 180) * Mathf.Abs((_maxAngle == 0 ? 360 : _maxAngle) - _minAngle);
            float startangle = (Mathf.PI / 180) * _minAngle;          //起始角度
            float a = startangle + totalAngle;                                                               //结束角度
            float angle2 = totalAngle / Segments;
            Vector3 startPos1 = Vector3.zero;                                                             //起始点
            Vector3 startPos2 = Vector3.zero;
            Vector3 endPos1 = Vector3.zero;
            Vector3 endPos2 = Vector3.zero;
            Color oldcolor = Gizmos.color;
            Gizmos.color = color;
            for (int z = 0; z < vertactLenth; z += 2)
            {
                float x = Mathf.Cos(a);
                float y = Mathf.Sin(a);

                // Sin goes to x and cos goes to y, so angle 0 points along +Y and angles grow
                // toward +X.
                Vector3 nextPos1 = transform.position + new Vector3(Radius * y, Radius * x, 0) + posOffset;             //第二个点位置
                Vector3 nextPos2 = transform.position + new Vector3(innerRadius * y, innerRadius * x, 0) + posOffset;
                if (z == 0)
                {
                    endPos1 = nextPos1;
                    endPos2 = nextPos2;
                }
                else
                {
                    Gizmos.DrawLine(startPos1, nextPos1);  //画线
                    Gizmos.DrawLine(startPos2, nextPos2);  //画线
                }
                startPos1 = nextPos1;  //把第二个点位置赋给起始点
                startPos2 = nextPos2;
                a = a - angle2;
            }
            // These two lines close the sector with its radial edges at the last and first arc
            // points.
            Gizmos.DrawLine(startPos1, startPos2);  //画最后一条到起始点的线
            Gizmos.DrawLine(endPos2, endPos1);  //画线
            // The shared Gizmos colour is restored for other drawers.
            Gizmos.color = oldcolor;
        }
    }
}
