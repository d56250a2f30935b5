/*
 * Settings window with two toggles, music volume and sound effects, each saved in PlayerPrefs as 1
 * or 0 under VOLUME and SOUND. OnEnable reads the saved values, sets the toggles and applies them,
 * then adds change listeners that save each flip. OnDestroy removes all listeners. The mask button
 * destroys the window, and every button click calls PlayMiniGameButtonMusic.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Pelvevan.GouFei
{
    public class GF_UISet : GF_UIBase
    {
        public Toggle volume;
        public Toggle sound;

        //音量
        float v;
        //音效
        float s;

        //-------------------------
        /// <summary>
        /// 窗口显示
        /// </summary>
        private void OnEnable()
        {
            // GetFloat returns 0 for a missing key, so on first run both toggles start off.
            v = PlayerPrefs.GetFloat("VOLUME");
            s = PlayerPrefs.GetFloat("SOUND");
            volume.isOn = v > 0;
            sound.isOn = s > 0;

            // The listeners are added only after this, so these calls are what save the values and
            // draw the images for the loaded state.
            ChangeValue(0, v > 0);
            ChangeValue(1, s > 0);
            //音乐开启
            volume.onValueChanged.AddListener((bool isOn) =>
            {
                ChangeValue(0, isOn);
            });
            //音效开启
            sound.onValueChanged.AddListener((bool isOn) =>
            {
                ChangeValue(1, isOn);
            });
        }

        /// <summary>
        /// 音量和音效变化
        /// </summary>
        /// <param name="id"></param>
        /// <param name="isOn"></param>
        void ChangeValue(int id, bool isOn)
        {
            switch (id)
            {
                case 0:
                    v = isOn ? 1 : 0;
                    PlayerPrefs.SetFloat("VOLUME", v);
                    // The first child's Image shows when the toggle is off and the toggle graphic
                    // when it is on, so only one of the two is visible.
                    volume.transform.GetChild(0).GetComponent<Image>().enabled = !isOn;
                    volume.graphic.enabled = isOn;
                    break;
                case 1:
                    s = isOn ? 1 : 0;
                    PlayerPrefs.SetFloat("SOUND", s);
                    sound.graphic.enabled = isOn;
                    sound.transform.GetChild(0).GetComponent<Image>().enabled = !isOn;
                    break;
            }
        }

        /// <summary>
        /// 窗口销毁
        /// </summary>
        protected override void OnDestroy()
        {
            volume.onValueChanged.RemoveAllListeners();
            sound.onValueChanged.RemoveAllListeners();
        }


        /// <summary>
        /// 按钮事件集中处理
        /// </summary>
        protected override void OnButtonClick(string name, Button btn)
        {
            switch (name)
            {
                case "btn_Mask":
                    Destroy(gameObject);
                    break;
            }
            PlayMiniGameButtonMusic();
        }
    }
}
