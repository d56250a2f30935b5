/*
 * Owns the locally controlled player and turns input events into moves and attacks while a round
 * is running. The player is made lazily from a prefab the first time Player is read. Move and
 * attack events are subscribed only while this component is enabled, and they are ignored until
 * Game_Start sets the stage to Game. Each LateUpdate eases the camera rig toward the player after
 * it has moved that frame.
 */
using UnityEngine;

namespace Pelvevan.GouFei {
    /// <summary>
    /// 玩家控制器
    /// </summary>
    public class GF_PlayerController : MonoBehaviour {
        /// <summary>
        /// 镜头
        /// </summary>
        public Transform f_camera;
        public Camera m_camera;

        /// <summary>
        /// 玩家
        /// </summary>
        private GF_Player _player;
        /// <summary>
        /// Lazy creation: if instantiating fails, the error is logged and _player stays null, so
        /// the next read tries again.
        /// </summary>
        public GF_Player Player {
            get {
                if (_player == null) {
                    Player_Create();
                }

                return _player;
            }
        }

        private GF_Game_Stage game_stage;
        private enum GF_Game_Stage {
            None,
            Game
        }

        private void Awake() {
            game_stage = GF_Game_Stage.None;
        }

        private void OnEnable() {
            // Registering in OnEnable and removing in OnDisable keeps a disabled controller from
            // getting input.
            EventManager.RegisterEvent(EventKey.GF_OnMove, OnMove);
            EventManager.RegisterEvent(EventKey.GF_OnAttack, OnAttack);
        }

        private void OnDisable() {
            EventManager.UnregisterEvent(EventKey.GF_OnMove, OnMove);
            EventManager.UnregisterEvent(EventKey.GF_OnAttack, OnAttack);
        }

        private void LateUpdate() {
            if (game_stage == GF_Game_Stage.Game) {
                // A factor of deltaTime × 5 closes about 8% of the gap per frame at 60 fps, so the
                // camera trails the player smoothly.
                f_camera.position = Vector3.Lerp(f_camera.position, Player.GetPosition(), Time.deltaTime * 5);
            }
        }

        /// <summary>
        /// 游戏开始
        /// </summary>
        public void Game_Start() {
            GF_Player_Infomation info = new GF_Player_Infomation() {
                player_ID = 0,
                name = "玩家",
                model = 1,
                own = true
            };

            // Init must precede Relive: Relive updates the HP bar of the title that Init creates.
            Player.Init(info);
            Player.Relive(Vector3.zero);
            game_stage = GF_Game_Stage.Game;
        }

        /// <summary>
        /// 游戏结束
        /// </summary>
        public void Game_Over() {
            Player.Die();
            game_stage = GF_Game_Stage.None;
        }

        /// <summary>
        /// 移动
        /// </summary>
        /// <param name="arg"></param>
        private void OnMove(EventMessageArgs arg) {
            Vector2 delta = arg.GetMessage<Vector2>("delta");
            bool huntDown = arg.GetMessage<bool>("huntDown");

            Vector2 center = Vector2.zero;
            // A zero joystick delta is dropped, since LookRotation has no direction to face for a
            // zero vector.
            if (center.Equals(delta)) {
                return;
            }

            float length = Vector2.Distance(center, delta);

            // The joystick's x and y are mapped to world x and z. Example: delta (1, 0) faces the
            // player along +x.
            Vector3 a = new Vector3(delta.x, 0, delta.y);
            Quaternion q = Quaternion.LookRotation(a, Vector3.up);

            if (game_stage == GF_Game_Stage.Game) {
                Player.Move(q);
            }
        }

        /// <summary>
        /// 攻击
        /// </summary>
        /// <param name="arg"></param>
        private void OnAttack(EventMessageArgs arg) {
            if (game_stage == GF_Game_Stage.Game) {
                Player.Attack();
            }
        }

        private void Player_Create() {
            string route = @"Assets/Games/GouFei/Prefab/GF_Player.prefab";
            GameObject obj = GF_Resources.Instance.Load(route);
            try {
                GameObject ins = GameObject.Instantiate(obj, transform);
                _player =  ins.GetComponent<GF_Player>();
            } catch (System.Exception e) {
                Debug.LogError(e.Message);
            }
        }
    }
}
