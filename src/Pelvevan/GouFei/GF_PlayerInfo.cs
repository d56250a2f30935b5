/*
 * Holds a player's fixed ID and nickname with score, grade and kill counters. Setting Grade or
 * Kill posts a change event every time, even for an unchanged value. The constructor writes the
 * fields directly, so no event fires on creation, and Score raises none.
 */
using UnityEngine;

namespace Pelvevan.GouFei {
    public class GF_PlayerInfo {
        private long grade;
        private int kill;

        public GF_PlayerInfo(ushort id, string nickName) {
            ID = id;
            NickName = nickName;
            grade = 0;
            kill = 0;
        }

        /// <summary>
        /// 玩家ID
        /// </summary>
        public ushort ID { get; }

        /// <summary>
        /// 玩家昵称
        /// </summary>
        public string NickName { get; }

        public long Score { get; set; }

        public long Grade {
            set {
                grade = value;
                EventManager.PostEvent(EventKey.GF_CHANGEGRADE, new EventMessageArgs());
            }
            get {
                return grade;
            }
        }

        public int Kill {
            set {
                kill = value;
                EventManager.PostEvent(EventKey.GF_KILL, new EventMessageArgs());
            }
            get {
                return kill;
            }
        }
    }
}
