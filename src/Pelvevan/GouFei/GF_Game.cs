/*
 * Runs the GouFei match for the local side. On the game-start event it writes nine simulated
 * opponent records and a self record (ID 0) into the shared GameMainGouFei dictionary. It then
 * spawns or reuses AI-driven player objects at random spots, starts the local controller and
 * indexes every player by ID. Game-over kills the opponents and forgets all capture links. The
 * public score, kill and capture methods look players up in dic_player, m_center and dic_prey, so
 * they rely on Start and Game_Start having run first.
 */
using System;

using System.Collections.Generic;
using UnityEngine;
using PrireLor.UI;

namespace Pelvevan.GouFei
{
    /// <summary>
    /// 管理玩家及其他玩家
    /// </summary>
    public class GF_Game : MonoBehaviour
    {
        /// <summary>
        /// Local player's controller; its Game_Start and Game_Over are called from this class's own
        /// round handlers, and its Player is indexed alongside the opponents.
        /// </summary>
        public GF_PlayerController m_playerController;

        /// <summary>
        /// Filled in Start from the data center key "GouFei"; until then Get_UIRoot returns null,
        /// and the scoring and kill methods would hit a null reference.
        /// </summary>
        private GameMainGouFei m_center;
        [SerializeField] private Transform parent_ground;
        [SerializeField] private Transform parent_player;

        /// <summary>
        /// Index-aligned with other_player: record i configures player object i in OP_Init.
        /// </summary>
        private List<GF_PlayerInfo> other_player_data = new List<GF_PlayerInfo>();
        /// <summary>
        /// Pool of spawned opponent objects that survives between rounds; OP_Clear only kills them,
        /// so later rounds reuse them instead of instantiating again.
        /// </summary>
        private List<GF_Player> other_player = new List<GF_Player>();

        /// <summary>
        /// Player ID to player object for every live participant, rebuilt at each game start by
        /// Player_Refresh.
        /// </summary>
        private Dictionary<int, GF_Player> dic_player = new Dictionary<int, GF_Player>();
        /// <summary>
        /// Hunter ID to the players that hunter currently holds; lists are created on a hunter's
        /// first capture.
        /// </summary>
        private Dictionary<int, List<GF_Player>> dic_prey = new Dictionary<int, List<GF_Player>>();

        private void Awake()
        {
            // Publishes this instance under "GF_Game" so other scripts can fetch it; OnDestroy
            // removes the entry.
            Pelvevan.Main.FenraTra.Instance.DataCenter.Set("GF_Game", this);
        }

        private void Start()
        {
            m_center = Pelvevan.Main.FenraTra.Instance.DataCenter.Get<GameMainGouFei>("GouFei");
        }

        private void OnEnable()
        {
            // Handlers are attached only while the component is enabled, so a disabled manager
            // ignores round start and end.
            EventManager.RegisterEvent(EventKey.GF_GAMESTAR, Game_Start);
            EventManager.RegisterEvent(EventKey.GF_GAMEOVER, Game_Over);
        }
        private void OnDisable()
        {

            EventManager.UnregisterEvent(EventKey.GF_GAMESTAR, Game_Start);
            EventManager.UnregisterEvent(EventKey.GF_GAMEOVER, Game_Over);
        }

        private void OnDestroy()
        {
            Pelvevan.Main.FenraTra.Instance.DataCenter.Remove("GF_Game");
        }

        /// <summary>
        /// 游戏开始
        /// </summary>
        private void Game_Start(EventMessageArgs arg)
        {
            // Order matters: records first because OP_Init reads them, and Player_Refresh last
            // because it reads the IDs of players already initialised by OP_Init and the
            // controller.
            Data_Create();
            BG_Create();
            OP_Init();
            m_playerController.Game_Start();
            Player_Refresh();
        }
        /// <summary>
        /// 游戏结束
        /// </summary>
        private void Game_Over(EventMessageArgs arg)
        {
            // The parameterless Prey_Clear only empties dic_prey; unlike Prey_Clear(int), it does
            // not call Caught(false) on the held players.
            OP_Clear();
            Prey_Clear();
            m_playerController.Game_Over();
        }

        /// <summary>
        /// 数据创建
        /// </summary>
        private void Data_Create()
        {
            // Cleared first so a repeated game start does not stack a second set of nine records.
            other_player_data.Clear();
            //模拟数据
            for (int i = 0; i < 9; i++)
            {
                // Opponent IDs run 1 to 9; ID 0 is left for the self record added below.
                other_player_data.Add(new GF_PlayerInfo((ushort)(i + 1), "玩家_" + (i + 1)));
            }
            GameMainGouFei center = Pelvevan.Main.FenraTra.Instance.DataCenter.Get<GameMainGouFei>("GouFei");
            // Cleared before refilling because Dictionary.Add throws on a key that already exists.
            center.PlayersIDDic.Clear();
            for (int i = 0; i < other_player_data.Count; i++)
            {
                center.PlayersIDDic.Add(other_player_data[i].ID, other_player_data[i]);
            }

            center.PlayersIDDic.Add((ushort)0, new GF_PlayerInfo(0, "自己"));
            // Tells listeners that the grade table changed now that the record set is new.
            EventManager.PostEvent(EventKey.GF_CHANGEGRADE, new EventMessageArgs());
        }

        /// <summary>
        /// 背景创建
        /// </summary>
        private void BG_Create()
        {
        }

        /// <summary>
        /// 初始化其他玩家
        /// </summary>
        private void OP_Init()
        {
            // The pool grows only when there are more records than objects: the first round
            // creates 9, and later rounds with 9 records reuse them.
            for (int i = 0; i < other_player_data.Count; i++)
            {
                if (i >= other_player.Count)
                {
                    OP_Create();
                }
                // Random.Range with int bounds excludes the maximum, so model is 1 or 2.
                GF_Player_Infomation info = new GF_Player_Infomation
                {
                    player_ID = other_player_data[i].ID,
                    name = "Player_" + other_player_data[i].ID,
                    model = UnityEngine.Random.Range(1, 3)
                };
                // A random point inside a circle of radius 20, mapped onto X/Z with Y zero; for
                // example (0.5, -0.25) becomes (10, 0, -5).
                var rp = 20 * UnityEngine.Random.insideUnitCircle;
                other_player[i].Init(info);
                other_player[i].Relive(new Vector3(rp.x, 0, rp.y));
            }

        }
        /// <summary>
        /// 创建其他玩家
        /// </summary>
        private void OP_Create()
        {
            // The prefab is loaded again through GF_Resources on every call.
            string path = "Assets/Games/GouFei/Prefab/GF_Player.prefab";
            GameObject pb = GF_Resources.Instance.Load(path);
            try
            {
                var go = GameObject.Instantiate(pb, parent_player);
                // The spawned opponent gets a GF_AI so it wanders and attacks without input.
                go.AddComponent<GF_AI>();
                other_player.Add(go.GetComponent<GF_Player>());
            }
            catch (System.Exception e)
            {
                // The exception is logged with its message and not rethrown.
                Debug.LogError("玩家生成失败：" + e.Message);
            }

        }

        /// <summary>
        /// 清场 所有其他玩家彻底死亡
        /// </summary>
        private void OP_Clear()
        {
            // Die leaves the objects in the pool for reuse; OP_Destroy is the variant that removes
            // them.
            for (int i = 0; i < other_player.Count; i++)
            {
                other_player[i].Die();
            }
        }

        /// <summary>
        /// 清场2 彻底销毁
        /// </summary>
        private void OP_Destroy()
        {
            // Destroys each pooled object and empties the list, so the next OP_Init would
            // instantiate fresh ones.
            for (int i = 0; i < other_player.Count; i++)
            {
                GameObject.Destroy(other_player[i].gameObject);
            }
            other_player.Clear();
        }

        /// <summary>
        /// 玩家数据刷新 主要用于积分排名
        /// </summary>
        private void Player_Refresh()
        {
            // Add throws on a repeated key, so the local player's ID must differ from every
            // opponent ID.
            dic_player.Clear();
            for (int i = 0; i < other_player.Count; i++)
            {
                dic_player.Add(other_player[i].player_data.ID, other_player[i]);
            }
            dic_player.Add(m_playerController.Player.player_data.ID, m_playerController.Player);
        }

        /// <summary>
        /// 玩家分数改变
        /// </summary>
        /// <param name="player_ID"></param>
        /// <param name="score"></param>
        public void Player_Add_Score(int player_ID, int score)
        {
            // Unknown IDs are skipped, and each store is checked on its own, so a player can exist
            // in one and not the other.
            if (dic_player.ContainsKey(player_ID))
                dic_player[player_ID].Score(score);
            // The int is cast to ushort, so out-of-range IDs wrap; for example -1 becomes 65535.
            if (this.m_center.PlayersIDDic.ContainsKey((ushort)player_ID))
                m_center.PlayersIDDic[(ushort)player_ID].Grade += score;
        }

        /// <summary>
        /// 玩家击飞
        /// </summary>
        /// <param name="player_ID"></param>
        public void Player_Add_Kill(int player_ID)
        {
            // The player object's Kill runs for any known ID, whether or not it is the local
            // player.
            if (dic_player.ContainsKey(player_ID))
                dic_player[player_ID].Kill();
            // Only the local player's kills are counted here: each count shows the kill pop-up.
            if (m_playerController.Player.IsSelf(player_ID) && m_center.PlayersIDDic.ContainsKey((ushort)player_ID))
                m_center.PlayersIDDic[(ushort)player_ID].Kill += 1;
        }


        /// <summary>
        /// 玩家捕捉
        /// </summary>
        /// <param name="player_ID"></param>
        /// <param name="prey_ID"></param>
        public void Prey_Add(int player_ID, int prey_ID)
        {
            // The dictionary indexer throws KeyNotFoundException if either ID is unknown; there is
            // no ContainsKey guard here, unlike the scoring methods.
            GF_Player hunter = dic_player[player_ID];
            GF_Player prey = dic_player[prey_ID];
            // The prey is recorded only when its Caught call, given the hunter's ID and hurt
            // value, reports success.
            if (prey.Caught(true, player_ID, hunter.player_data.hurt))
            {
                if (dic_prey.ContainsKey(player_ID))
                {
                    dic_prey[player_ID].Add(prey);
                }
                else
                {
                    dic_prey.Add(player_ID, new List<GF_Player> { prey });
                }
            }

        }

        /// <summary>
        /// 玩家释放
        /// </summary>
        /// <param name="player_ID"></param>
        /// <param name="prey_ID"></param>
        public void Prey_Remove(int player_ID, int prey_ID)
        {
            // Only the first held player matching prey_ID is released and removed; the break stops
            // the loop, so the index shift from RemoveAt does not matter.
            if (dic_prey.ContainsKey(player_ID))
            {
                for (int i = 0; i < dic_prey[player_ID].Count; i++)
                {
                    if (dic_prey[player_ID][i].IsSelf(prey_ID))
                    {
                        dic_prey[player_ID][i].Caught(false);
                        dic_prey[player_ID].RemoveAt(i);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// 清全部捕获
        /// </summary>
        /// <param name="player_ID"></param>
        public void Prey_Clear(int player_ID)
        {
            // Releases every held player and empties the list but keeps the hunter's key, so Prey
            // then returns an empty list rather than null.
            if (dic_prey.ContainsKey(player_ID))
            {
                for (int i = 0; i < dic_prey[player_ID].Count; i++)
                {
                    dic_prey[player_ID][i].Caught(false);
                }
                dic_prey[player_ID].Clear();
            }
        }

        /// <summary>
        /// 清全部关系
        /// </summary>
        public void Prey_Clear()
        {
            // Forgets every hunter and list without calling Caught(false) on anyone.
            dic_prey.Clear();
        }

        /// <summary>
        /// Returns the live list, not a copy; changes made by the caller affect the capture table.
        /// Returns null for a hunter with no recorded capture.
        /// </summary>
        public List<GF_Player> Prey(int player_ID)
        {
            if (dic_prey.ContainsKey(player_ID))
            {
                return dic_prey[player_ID];
            }
            return null;
        }

        /// <summary>
        /// Returns null when m_center has not been set yet or it has no window manager.
        /// </summary>
        public Transform Get_UIRoot(UIType root)
        {
            if (m_center != null && m_center.WinMgr != null)
            {
                return m_center.WinMgr.GetUIParent(root);
            }

            return null;
        }

        /// <summary>
        /// Forwards the local controller's camera.
        /// </summary>
        public Camera Get_Camera()
        {
            return m_playerController.m_camera;
        }

    }
}
