/*
 * Splits the vertical x-y plane of the court into a 10 by 6 grid sized from the configured length
 * and height, running from -length/2 to length/2 on x and from 0 on y, so two positions can be
 * tested for sharing a cell. It also tests whether one ShuttleSphereCollider lies within another's
 * reach and angle window. InitData runs in Start, so before then every index lookup returns -1;
 * OnDrawGizmos draws the court box in the editor.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MiniShuttlecock
{
    /// <summary>
    /// 鉴于项目不为3D游戏的原则，存放这个方格数据
    /// </summary>
    public class MiniShuttleGridData : MonoBehaviour
    {

        //xy面的数量
        private const int xSize = 10;
        private const int ySize = 6;

        //方块的长宽
        Vector2 cellSize;


        List<Vector3[]> GridList = new List<Vector3[]>();

        /// <summary>
        /// Eight court corners, rewritten on every gizmo draw.
        /// </summary>
        Vector3[] SiteSize = new Vector3[8];


        //x+|y+,x-|y+,x-|y-,x+|y-
        Dictionary<int, Vector3[]> GridDic = new Dictionary<int, Vector3[]>();

        //方格位于落地平面的X坐标集合
        List<float> HorizontalPoints = new List<float>();
        //方格位于落地平面的Y坐标集合
        List<float> VerticalPoints = new List<float>();


        void Start()
        {
            InitData();
        }


        /// <summary>
        /// Returns the column whose open interval holds position.x, or -1. If length were 10,
        /// columns start at -5, -4 … 4 with width 1: x -4.5 gives 0, x 5.2 gives -1, and x exactly
        /// -4 also gives -1 because both bounds are strict.
        /// </summary>
        public int GetHorizontalIndex(Vector3 position)
        {
            for (int i = 0; i < HorizontalPoints.Count; i++)
            {
                if (position.x > HorizontalPoints[i] && position.x < HorizontalPoints[i] + cellSize.x)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Same scan for rows on y; a point below 0 or at or above height gets -1.
        /// </summary>
        public int GetVerticalIndex(Vector3 position)
        {
            for (int i = 0; i < VerticalPoints.Count; i++)
            {
                if (position.y > VerticalPoints[i] && position.y < VerticalPoints[i] + cellSize.y)
                {
                    return i;
                }
            }

            return -1;
        }

        //判断两个坐标下标是否处在一个象限
        public bool Intersect(Vector3 position, Vector3 position1)
        {
            int hIndex0 = GetHorizontalIndex(position);
            int hIndex1 = GetHorizontalIndex(position1);
            int vIndex0 = GetVerticalIndex(position);
            int vIndex1 = GetVerticalIndex(position1);


            // Only the first position's indices are checked against -1; equality then makes the
            // second position's indices valid too.
            if (hIndex0 != -1 && vIndex0 != -1 && hIndex0 == hIndex1 && vIndex0 == vIndex1)
            {
                Debug.Log("hIndex0:" + hIndex0 + "vIndex0" + vIndex0);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns null unless the target is closer than Radius plus FaultValue and its angle falls
        /// strictly inside minAngle..maxAngle. When minAngle is over 180 the window wraps through
        /// 360: with minAngle 300 and maxAngle 60, an angle of 20 becomes 380 and passes the 300 to
        /// 420 test. The result's Collider field is left unset.
        /// </summary>
        public ShuttleColliderData Intersect(ShuttleSphereCollider self, ShuttleSphereCollider target)
        {
            ShuttleColliderData shuttleColliderData = null;
            float distance = Vector3.Distance(self.transform.position, target.transform.position);
            //距离先满足
            if (distance < self.Radius + self.FaultValue)
            {
                float angle = MiniShuttleGameMgr.Instance.Utils.VectorAngle(self.transform, target.transform.position);
                //角像限处理
                float temp = self.minAngle > 180 ? 360 + angle : angle;

                //需知道当前左右方
                float ModulusValue = self.minAngle > 180 ? 360f : 0;
                if (temp > self.minAngle && temp < self.maxAngle + ModulusValue) //temp的像限不在180就不用加360
                {
                    shuttleColliderData = new ShuttleColliderData();
                    shuttleColliderData.Direction = MiniShuttleGameMgr.Instance.Utils.GetDirection(self.transform, target.transform.position);
                    shuttleColliderData.Distance = distance;
                    shuttleColliderData.Angle = angle;
                }
            }
            return shuttleColliderData;
        }

        /// <summary>
        /// Cell size is length/10 by height/6; one start point per cell, columns from -length/2 and
        /// rows from 0.
        /// </summary>
        void InitData()
        {
            float width = ShuttleConfigMgr.GameData.width;

            float length = ShuttleConfigMgr.GameData.length;

            float height = ShuttleConfigMgr.GameData.height;


            Vector2 offset = new Vector2(-length / 2, 0);

            cellSize = new Vector2(length / xSize, height / ySize);
            for (int i = 0; i < xSize; i++)
            {
                HorizontalPoints.Add(offset.x + i * cellSize.x);
            }
            for (int i = 0; i < ySize; i++)
            {
                VerticalPoints.Add(offset.y + i * cellSize.y);
            }
        }

        /// <summary>
        /// Reads the configuration directly rather than cellSize, so it works in the editor before
        /// Start. Each end face at z ±width/2 gets its left, top and right edges, and two lines
        /// join the top corners across the width.
        /// </summary>
        private void OnDrawGizmos()
        {
            var color = Gizmos.color;
            Gizmos.color = Color.red;


            float width = ShuttleConfigMgr.GameData.width;

            float length = ShuttleConfigMgr.GameData.length;

            float height = ShuttleConfigMgr.GameData.height;

            Vector2 offset = new Vector2(-length / 2, 0);


            float scewersSize = length;

            offset = new Vector2(-scewersSize / 2, 0);

            //top
            SiteSize[0] = new Vector3(offset.x, offset.y, -width / 2);
            SiteSize[1] = new Vector3(offset.x, offset.y + height, -width / 2);
            SiteSize[2] = new Vector3(offset.x + scewersSize, offset.y + height, -width / 2);
            SiteSize[3] = new Vector3(offset.x + scewersSize, offset.y, -width / 2);

            //bottom
            SiteSize[4] = new Vector3(offset.x, offset.y, width / 2);
            SiteSize[5] = new Vector3(offset.x, offset.y + height, width / 2);
            SiteSize[6] = new Vector3(offset.x + scewersSize, offset.y + height, width / 2);
            SiteSize[7] = new Vector3(offset.x + scewersSize, offset.y, width / 2);
            //1.2
            Gizmos.DrawLine(SiteSize[0], SiteSize[1]);
            Gizmos.DrawLine(SiteSize[1], SiteSize[2]);
            Gizmos.DrawLine(SiteSize[2], SiteSize[3]);
            //2.3
            Gizmos.DrawLine(SiteSize[4], SiteSize[5]);
            Gizmos.DrawLine(SiteSize[5], SiteSize[6]);
            Gizmos.DrawLine(SiteSize[6], SiteSize[7]);


            Gizmos.DrawLine(SiteSize[1], SiteSize[5]);
            Gizmos.DrawLine(SiteSize[2], SiteSize[6]);



            Gizmos.color = color;
        }




    }
}
