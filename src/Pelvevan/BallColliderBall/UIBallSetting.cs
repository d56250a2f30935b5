/*
 * A settings panel whose main toggle shows or hides a group of buttons and whose shake, sound and
 * music toggles write straight to playerPrefsManage. Listeners are registered before
 * UpdateSetting, so loading the saved values can fire them and write the same values back.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Pelvevan.BallColliderBall
{
    public class UiBallSetting : MonoBehaviour
    {
        [SerializeField]
        GameObject buttons;
        public Toggle settingToggle;
        [SerializeField]
        Toggle shakeToggle, soundToggle, bgmToggle;

        public BallGameManage ballGameManage { get { return Main.FenraTra.Instance.DataCenter.Get<GameMainBall>(BallConst.key).ballGameManage; } }

        void Start()
        {
            // The button group only follows the main toggle once it changes; its starting
            // visibility is not set here.
            settingToggle.onValueChanged.AddListener(ChangedButtonActive);
            shakeToggle.onValueChanged.AddListener((isOn) => { ChangedShake(isOn); });
            soundToggle.onValueChanged.AddListener((isOn) => { ChangedSound(isOn); });
            bgmToggle.onValueChanged.AddListener((isOn) => { ChangedBgm(isOn); });
            UpdateSetting();

        }

        void UpdateSetting()
        {
            shakeToggle.isOn = ballGameManage.playerPrefsManage.isOnShake;
            soundToggle.isOn = ballGameManage.playerPrefsManage.isOnSound;
            bgmToggle.isOn = ballGameManage.playerPrefsManage.isOnBgm;
        }

        void ChangedButtonActive(bool isOn)
        {
            buttons.SetActive(isOn);
        }

        void ChangedShake(bool isOn)
        {
            ballGameManage.playerPrefsManage.isOnShake = isOn;
        }

        void ChangedSound(bool isOn)
        {
            ballGameManage.playerPrefsManage.isOnSound = isOn;
        }

        void ChangedBgm(bool isOn)
        {
            ballGameManage.playerPrefsManage.isOnBgm = isOn;
        }
    }
}
