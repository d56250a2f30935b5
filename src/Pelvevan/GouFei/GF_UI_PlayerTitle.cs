/*
 * Shows a player's name and HP bar above it. The paired GF_UI_Follow gets the target and camera it
 * tracks. HP is kept as now and max. The one-argument SetHP keeps the last max, and the bar only
 * refreshes once a non-zero max is known.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Pelvevan.GouFei{
    /// <summary>
    /// 玩家头顶显示
    /// </summary>
    [RequireComponent(typeof(GF_UI_Follow))]
    public class GF_UI_PlayerTitle : MonoBehaviour {
        private GF_UI_Follow m_follow;

        public Text txt_name;
        public Text txt_score;
        public Slider slider_hp;

        private int hp_max;
        private int hp_now;
        private float hp_value;

        private void Awake() {
            m_follow = GetComponent<GF_UI_Follow>();
        }

        public void Init(string name) {
            txt_name.text = name;
        }

        public void SetTarget(Transform target, Camera camera = null) {
            // With no camera given, the main camera is used.
            m_follow.m_camera = camera == null ? Camera.main : camera;
            m_follow.m_target = target;
        }

        public void SetHP(int now, int max) {
            hp_now = now;
            hp_max = max;

            RefreshUI_HP();
        }

        public void SetHP(int now) {
            hp_now = now;

            RefreshUI_HP();
        }

        private void RefreshUI_HP() {
            // A zero max skips the update, which avoids dividing by zero. Example: now 30 and max
            // 100 set the slider to 0.3.
            if (hp_max != 0) {
                hp_value = (float)hp_now / hp_max;
                slider_hp.value = hp_value;
            }
        }
    }
}
