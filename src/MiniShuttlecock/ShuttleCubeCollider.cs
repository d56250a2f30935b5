/*
 * Treats an axis-aligned box, sized and placed by the object's x/y scale and position, as a 2D
 * obstacle for the shuttlecock. Start registers it with the game data and caches its corners; each
 * OnUpdate during a serve tests the shuttlecock's sphere collider against the box, and on the
 * first hit it calls EnterCollider and latches isCollider until ResetData clears it.
 */
using UnityEngine;

namespace MiniShuttlecock
{
    public class ShuttleCubeCollider : ShuttleCollider
    {
        Vector2 size;       //长方体的长宽
        private float Height;        //长方形碰撞体的高度
        /// <summary>
        /// Corners run bottom-left, top-left, top-right, bottom-right; Start computes them once, so
        /// later moves or scaling leave the hit box unchanged.
        /// </summary>
        private Vector2[] points = new Vector2[4];
        IShuttlecockBehaviour Shuttlecock;
        bool isCollider;
        ShuttleColliderData ColliderData;

        private void Start()
        {
            MiniShuttleGameMgr.Instance.GameData.AddShuttleCollider(this);
            InitData();
            Shuttlecock = MiniShuttleGameMgr.Instance.GameData.Shuttlecock;
        }

        private void InitData()
        {
            size = transform.localScale;     //长方体的长宽
            Height = transform.position.y + size.y / 2;        //长方形碰撞体的高度

            points[0] = new Vector2(transform.position.x - size.x /2, transform.position.y - size.y / 2);                    //左下
            points[1] = new Vector2(transform.position.x - size.x / 2, transform.position.y + size.y / 2);                    //左上
            points[2] = new Vector2(transform.position.x + size.x / 2, transform.position.y + size.y / 2);                    //右上
            points[3] = new Vector2(transform.position.x + size.x / 2, transform.position.y - size.y / 2);                    //右下
        }

        private void OnDrawGizmos()
        {
            InitData();
            Gizmos.DrawLine(points[0], points[1]);
            Gizmos.DrawLine(points[1], points[2]);
            Gizmos.DrawLine(points[2], points[3]);
        }

        /// <summary>
        /// 球型碰撞体在方形碰撞体中
        /// </summary>
        /// <param name="sphere"></param>
        /// <returns></returns>
        ShuttleColliderData ContainsPoint(ShuttleSphereCollider sphere)
        {
            ColliderData = null;
            // A hit needs the sphere's bottom below the box top and a horizontal gap under scaled
            // radius plus half width. Box at (0,1) scaled 2×2: top 2, half width 1; sphere radius
            // 0.5 at (1.2,2.3): bottom 1.8 < 2, gap 1.2 < 1.5, so it hits.
            if (sphere.transform.position.y - sphere.Radius * sphere.transform.localScale.y < points[1].y && Mathf.Abs(sphere.transform.position.x - transform.position.x) < sphere.Radius * sphere.transform.localScale.x + size.x / 2)
            {
                ColliderData = new ShuttleColliderData();
                ColliderData.Collider = this;
                ColliderData.Direction = MiniShuttleGameMgr.Instance.Utils.GetDirection(points[1], sphere.transform.position);
            }
            return ColliderData;
        }

        public bool ContainsPoint(Vector3 point)
        {
            // Strict comparisons, so a point exactly on an edge counts as outside.
            if(point.x > points[0].x && point.x < points[2].x && point.y > points[0].y && point.y < points[1].y)
            {
                return true;
            }
            return false;
        }

        public override void OnUpdate()
        {
            if (!MiniShuttleGameMgr.Instance.GameData.IsServeBall)
                return;

            Shuttlecock = MiniShuttleGameMgr.Instance.GameData.Shuttlecock;
            if (Shuttlecock == null)
                return;

            if (!isCollider)
            {
                if (ContainsPoint(Shuttlecock.GetShuttleCollider()) != null)
                {
                    // ContainsPoint just above stored the hit in the ColliderData field, which is
                    // why the field is passed here.
                    Shuttlecock.EnterCollider(ColliderData);
                    isCollider = true;
                }
            }
        }

        public override void ResetData()
        {
            isCollider = false;
        }
    }
}
