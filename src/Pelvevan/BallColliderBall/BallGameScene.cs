/*
 * Sets up the level for a round. InitChangjing takes the map index from BallData and activates
 * that child of sceneObjs. It then gathers the child's spawn and edge points, rescans the A* graph
 * and picks a random death-collider material. The point lookups search under nowScene, so they
 * work only after it is set. GetBornPos and GetMarginPos then serve the stored points.
 */
using System.Collections.Generic;
using UnityEngine;
using Pelvevan.Main;

namespace Pelvevan.BallColliderBall
{
    public class BallGameScene : MonoBehaviour
    {
        public GameObject[] sceneObjs;
        private int bornPosMaxNum = 10;
        List<Vector3> diePos;
        List<Vector3> bornPos;
        private GameObject nowScene;
        [SerializeField]
        private GameObject dieCollider;
        [SerializeField]
        Material[] dieMaterials;
        public bool isWater;
        public int mapSub;
        private BallGameManage gameManage
        {
            get
            {
                return FenraTra.Instance.DataCenter.Get<GameMainBall>(BallConst.key).ballGameManage;
            }
        }

        /// <summary>
        /// Collects PlayerPos0 to PlayerPos9 under the active map. Each child must exist, because a
        /// missing child makes Find return null and the position read throw.
        /// </summary>
        private void InitBornPos()
        {
            bornPos = new List<Vector3>();
            for (int i = 0; i < bornPosMaxNum; i++)
            {
                string gameObjName = string.Format("PlayerPos{0}", i);
                Vector3 vector3 = nowScene.transform.Find(gameObjName).transform.position;
                bornPos.Add(vector3);
            }
            // Moves one random spawn to the front and keeps the rest in order; for example,
            // picking index 4 gives p4, p0, p1, p2, p3, p5 and onward.
            int randomNumber = UnityEngine.Random.Range(0, bornPos.Count);
            Vector3 vector = bornPos[randomNumber];
            bornPos.RemoveAt(randomNumber);
            bornPos.Insert(0, vector);
        }
        private void InitDiePos()
        {
            diePos = new List<Vector3>();
            for (int i = 0; i < 3; i++)
            {
                string gameObjName = string.Format("DiePos{0}", i);
                Vector3 vector3 = nowScene.transform.Find(gameObjName).transform.position;
                diePos.Add(vector3);
            }
        }

        public void InitChangjing()
        {
            mapSub = gameManage.ballData.map;
            nowScene = sceneObjs[mapSub];
            nowScene.SetActive(true);
            InitBornPos();
            InitDiePos();
            // The graph is rescanned after the map is activated, so it is built from the newly
            // active level.
            AstarPath.active.Scan();
            InitDieMaterial();
        }


        private void InitDieMaterial()
        {
            int dieMatertialSub = UnityEngine.Random.Range(0, dieMaterials.Length);
            MeshRenderer meshRenderer = dieCollider.GetComponent<MeshRenderer>();
            Material material = dieMaterials[dieMatertialSub];
            // isWater is true only when the material at index 1 is drawn.
            isWater = (dieMatertialSub == 1);
            meshRenderer.materials[0].CopyPropertiesFromMaterial(material);
        }

        public Vector3 GetBornPos(int bornSubscript)
        {
            // Indices wrap at bornPosMaxNum: with 10 points, index 13 returns spawn 3.
            bornSubscript = bornSubscript % bornPosMaxNum;
            return bornPos[bornSubscript];
        }
        public Vector3 GetMarginPos(Vector3? excludePos = null)
        {
            if (excludePos == null)
            {
                return diePos[UnityEngine.Random.Range(0, diePos.Count)];
            }
            else
            {
                // Builds the candidate list without any point equal to excludePos; if no point
                // matches, all three stay in play.
                List<Vector3> vector3s = new List<Vector3>();
                foreach (var item in diePos)
                {
                    if (excludePos == null || item != excludePos)
                    {
                        vector3s.Add(item);
                    }
                }
                int randomNumber = UnityEngine.Random.Range(0, vector3s.Count);
                return vector3s[randomNumber];
            }
        }
    }
}
