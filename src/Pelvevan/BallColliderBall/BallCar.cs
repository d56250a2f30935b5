/*
 * When Init is called, spawns the smoke-trail effect as a child of tailPos, centred on it and
 * hidden, leaving smogTrailObj for other code to activate.
 */
using Pelvevan.Main;
using UnityEngine;

namespace Pelvevan.BallColliderBall
{
    public class BallCar : MonoBehaviour
    {
        public Transform tailPos;
        [System.NonSerialized]
        public GameObject smogTrailObj;

        public BallGameManage ballGameManage
        {
            get { return  FenraTra.Instance.DataCenter.Get<GameMainBall>(BallConst.key).ballGameManage; }
        }

        public void Init()
        {
            smogTrailObj = ballGameManage.CreateGameObj(BallConst.EffectSmogTW, tailPos.gameObject);
            smogTrailObj.transform.localPosition = Vector3.zero;
            smogTrailObj.SetActive(false);
        }
    }
}
