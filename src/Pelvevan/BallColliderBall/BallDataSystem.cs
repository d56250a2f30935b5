/*
 * Holds one ball's per-round state (seat, size, kills, deaths, ranking, killer's name, pose, gold
 * earned) and resolves a display name for its seat.
 */
using System;
using UnityEngine;
using Pelvevan.Main;

namespace Pelvevan.BallColliderBall
{
    public class BallDataSystem : MonoBehaviour
    {
        public int chairID;

        private string _name;

        public float scale;
        public int killNum;
        public int dieNum;
        public DateTime? deathTime;
        public bool isDead;

        public string selfName
        {
            get
            {
                // The name is resolved once and cached. Seat 0 is the local player, named "Me".
                // Any other seat takes the entry at chairID in the shuffled name list, which must
                // have more than chairID entries.
                if (_name == null)
                {
                    if (chairID == 0)
                    {
                        _name = "Me";
                    }
                    else
                    {
                        _name = ballGameManage.names[chairID];
                    }
                }
                return _name;
            }
        }

        public float diameter;
        public int colliderNum;
        public int ranking;
        public string murdererName;
        public Vector3 pos;
        public Quaternion rotate;
        public int addGoldNum;

        public BallGameManage ballGameManage
        {
            get
            {
                return FenraTra.Instance.DataCenter.Get<GameMainBall>(BallConst.key).ballGameManage;
            }
        }

    }
}
