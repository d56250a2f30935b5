/*
 * Runs one player character: picks and shows a model, spawns its overhead title, wires its ID into
 * the hand weapon and its prey trigger, and reacts to movement, attack, capture and death. Init
 * must come before Relive, because Relive writes HP into the title that Init creates. Being caught
 * costs HP, and reaching zero credits the hunter through GF_Game and respawns at once at the
 * stored spawn point. Falling below the world respawns the player too, and if it was caught at
 * that moment, the hunter gets a kill.
 */
using System.Collections.Generic;
using UnityEngine;
using PrireLor.UI;

namespace Pelvevan.GouFei {
    /// <summary>
    /// 玩家
    /// </summary>
    public class GF_Player : MonoBehaviour {
        /// <summary>
        /// 父级节点
        /// </summary>
        private Transform m_parent;

        /// <summary>
        /// 目标节点
        /// </summary>
        private Transform m_target;

        /// <summary>
        /// 玩家方向
        /// </summary>
        private GameObject m_arrow;

        /// <summary>
        /// 玩家武器
        /// </summary>
        private GF_Player_Hand m_weapon;

        /// <summary>
        /// 被抓对象
        /// </summary>
        private GF_Prey m_prey;

        /// <summary>
        /// 玩家标题
        /// </summary>
        private GF_UI_PlayerTitle m_title;

        /// <summary>
        /// 动画
        /// </summary>
        private Animator m_animator;

        /// <summary>
        /// 模型预制体
        /// </summary>
        private Dictionary<int, GameObject> m_models = new Dictionary<int, GameObject>();

        /// <summary>
        /// 玩家数据
        /// </summary>
        public GF_Player_Data player_data = new GF_Player_Data();

        /// <summary>
        /// 出生点
        /// </summary>
        private Vector3 position_born;

        /// <summary>
        /// 游戏接口
        /// </summary>
        private GF_Game m_game;

        /// <summary>
        /// These child paths must exist in the prefab. Each missing one would leave a null
        /// reference that later calls depend on.
        /// </summary>
        private void Awake() {
            m_parent = transform.Find("GF_Target/GF_Model");
            m_target = transform.Find("GF_Target");
            m_arrow = transform.Find("GF_Target/GF_Arrow").gameObject;
            m_weapon = transform.Find("GF_Hand").GetComponent<GF_Player_Hand>();
            m_prey = transform.Find("GF_Target/GF_Prey").GetComponent<GF_Prey>();

            m_game = Pelvevan.Main.FenraTra.Instance.DataCenter.Get<GF_Game>("GF_Game");
        }

        private void Update() {
            // The fall check only runs for living players, so after Die the player stays gone
            // until Relive.
            if (player_data.alive) {
                // A player below y = -5 counts as fallen off. Example: caught by player 2 and
                // falling, it credits player 2 a kill, then respawns at position_born.
                if(m_target.position.y < -5) {
                    if (player_data.caught) {
                        Dead(player_data.hunter_ID);
                    }

                    Relive(position_born);
                }
            }
        }

        /// <summary>
        /// 初始化
        /// 
        /// 已存在模型预制体，则先隐藏别的模型预制体,显示目标模型预制体
        /// 不存在模型预制体，则实例化目标模型预制体
        /// </summary>
        /// <param name="data"></param>
        public void Init(GF_Player_Infomation data) {
            // Models are cached by number, so switching models on re-init reuses instances instead
            // of loading them again.
            player_data.ID = data.player_ID;

            foreach (KeyValuePair<int, GameObject> go in m_models) {
                go.Value.SetActive(false);
            }

            if (m_models.ContainsKey(data.model)) {
                m_models[data.model].SetActive(true);
                m_animator = m_models[data.model].GetComponent<Animator>();
            } else {
                GameObject model = Create_Player(data.model);
                m_models.Add(data.model, model);
                m_animator = m_models[data.model].GetComponent<Animator>();
            }

            // The title is built once per player object. A later Init with a new name does not
            // update the text.
            if (m_title == null) {
                GameObject go = Create_Title();
                m_title = go.GetComponent<GF_UI_PlayerTitle>();
                m_title.SetTarget(m_target, m_game.Get_Camera());
                m_title.Init(data.name);
            }

            m_weapon.Init(data.player_ID);
            m_prey.Init(data.player_ID);

            // Only the locally controlled player shows its direction arrow.
            m_arrow.SetActive(data.own);
        }

        /// <summary>
        /// 重生
        /// </summary>
        /// <param name="position"></param>
        public void Relive(Vector3 position) {
            // The new position becomes the spawn point used by every later fall or death respawn.
            position_born = position;

            m_target.position = position_born;
            // Reset restores hp to 100 and clears the caught state, and the prey is no longer
            // held by its killer; the title bar then uses a max of 100, which must stay equal to
            // the hp in Reset.
            player_data.Reset();
            // Releasing the prey trigger with no hunter lets other hooks catch this player again.
            m_prey.Caught(false);

            m_title.SetHP(player_data.hp, GF_Config.HP);

            // The hand weapon returns to idle, drops its chain and resets its range to the
            // starting limit.
            m_weapon.Default();

            SetActive(true);
        }

        /// <summary>
        /// 移动
        /// </summary>
        /// <param name="rotation"></param>
        public void Move(Quaternion rotation) {
            // A caught or dead player ignores input, so whoever holds it alone moves it.
            if (player_data.CanMove) {
                if (m_animator != null) {
                    m_animator.SetBool("GF_Move", true);
                }

                // The facing eases toward the joystick direction instead of snapping, then the
                // player walks along its own forward axis.
                m_target.rotation = Quaternion.Lerp(m_target.rotation, rotation, Time.fixedDeltaTime * GF_Config.Speed_Rotate);
                m_target.Translate(Vector3.forward * Time.deltaTime * player_data.speed);
            }
        }

        /// <summary>
        /// 跟随
        /// </summary>
        /// <param name="position"></param>
        /// <param name="speed"></param>
        public void Follow(Vector3 position, float speed) {
            m_target.position = Vector3.MoveTowards(m_target.position, position, Time.deltaTime * speed);
        }

        /// <summary>
        /// 攻击
        /// </summary>
        public void Attack() {
            // The walk animation is stopped on every attack press, even when the attack itself is
            // refused.
            if (m_animator != null) {
                m_animator.SetBool("GF_Move", false);
            }

            if (player_data.CanAttack) {
                // A new throw only starts when the hook is fully idle, so pressing again mid-throw
                // does nothing.
                if (m_weapon.m_hook_state.Equals(Hook_Stage.Idle)) {
                    if (m_animator != null) {
                        m_animator.SetBool("GF_Attack", true);
                    }

                    m_weapon.Attack_Start(m_target.rotation);
                }
            }
        }

        /// <summary>
        /// 死亡
        /// </summary>
        public void Die() {
            player_data.alive = false;

            m_weapon.Default();

            SetActive(false);
        }

        /// <summary>
        /// 死亡(击杀接口)
        /// </summary>
        /// <param name="killer"></param>
        public void Dead(int killer) {
            // Dying releases everything this player was holding before the killer gets one kill
            // and one point.
            m_game.Prey_Clear(player_data.ID);

            m_game.Player_Add_Kill(killer);
            m_game.Player_Add_Score(killer, 1);
        }

        /// <summary>
        /// 捕获
        /// </summary>
        /// <param name="caught"></param>
        /// <param name="hunter_ID"></param>
        /// <param name="hurt"></param>
        /// <returns></returns>
        public bool Caught(bool caught, int hunter_ID = -1, int hurt = 1) {
            bool result = true;

            // Caught(false) also resets the hunter to -1 through the default argument, freeing the
            // prey trigger.
            player_data.caught = caught;
            player_data.hunter_ID = hunter_ID;
            m_prey.Caught(caught, hunter_ID);

            // Damage only applies when being caught, not when being released.
            if (player_data.caught) {
                player_data.hp -= hurt;
                m_title.SetHP(player_data.hp);

                // Example: hp 1 and hurt 1 leave hp 0, so the result is false, the hunter is
                // credited, and the player respawns immediately.
                result = player_data.hp > 0;

                if (!result) {
                    Dead(player_data.hunter_ID);
                    Relive(position_born);
                }
            }

            return result;
        }

        /// <summary>
        /// 击杀
        /// </summary>
        public void Kill() {
            player_data.kill++;

            // Each kill lengthens the hook's reach by one chain point, up to the configured
            // maximum.
            m_weapon.Attack_Length();
        }

        public void Score(int score) {
            player_data.score += score;
        }

        /// <summary>
        /// 是否为自身
        /// </summary>
        /// <returns></returns>
        public bool IsSelf(int player_ID) {
            return player_data.ID.Equals(player_ID);
        }

        public Vector3 GetPosition() {
            return m_target.position;
        }

        public void SetActive(bool active) {
            // SetActive is only called on a real change.
            if (gameObject.activeSelf != active) {
                gameObject.SetActive(active);
            }
        }

        /// <summary>
        /// 创建玩家
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        private GameObject Create_Player(int model) {
            string route = string.Empty;
            switch (model) {
                case 1:
                    route = @"Assets/Games/GouFei/Prefab/Model/Player/Player_A.prefab";
                    break;
                case 2:
                    route = @"Assets/Games/GouFei/Prefab/Model/Player/Player_B.prefab";
                    break;
                default:
                    // Any unknown model number falls back to case 1, so model 7 loads Player_A.
                    goto case 1;
            }

            GameObject obj = GF_Resources.Instance.Load(route);
            return GameObject.Instantiate(obj, m_parent);
        }

        /// <summary>
        /// 创建头顶标识
        /// </summary>
        /// <returns></returns>
        private GameObject Create_Title() {
            string route = @"Assets/Games/GouFei/Prefab/UI/UI_Title.prefab";
            
            GameObject obj = GF_Resources.Instance.Load(route);
            // The title sits under the scene UI root rather than the player, so it is positioned
            // by its follow component.
            Transform root = m_game.Get_UIRoot(UIType.SceneUI);
            return GameObject.Instantiate(obj, root);
        }
    }
}
