/*
 * Runs the in-match HUD. Start wires the back button, fills the ranking, plays the ready-go sound
 * and unpauses the game 1.7 seconds later. The public methods create a floating name label per
 * player key with InitUiNameDict and place it over that player with UpdataUiNamePos. They also
 * play the kill streak animation and refresh the top three names and the player's own rank.
 */
using Pelvevan.DataNet;
using Pelvevan.Main;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using PrireLor.UI;

namespace Pelvevan.BallColliderBall
{
    public class UIBallGame : UIBase
    {
        [SerializeField]
        private Button backBtn;
        [SerializeField]
        private Text firstRankingText;
        [SerializeField]
        private Text secondRankingText;
        [SerializeField]
        private Text thirdlyRankingText;
        [SerializeField]
        private Text selfRankingText;
        [SerializeField]
        private Text selfName;
        [SerializeField]
        private Image goImage;
        [SerializeField]
        private Image killNum;
        [SerializeField]
        private Sprite[] killSprites;
        [SerializeField]
        private List<Animator> animators;

        [SerializeField]
        private GameObject uiNamesParent;
        [SerializeField]
        private Text uiName;

        /// <summary>
        /// Screen bounds captured once in Start, used to hide name labels that fall off the screen.
        /// </summary>
        private Rect screenRect;

        /// <summary>
        /// Name label per player key. UpdataUiNamePos needs InitUiNameDict to have added the key
        /// first, since the dictionary indexer throws for a missing key.
        /// </summary>
        public Dictionary<int, RectTransform> uiNameDict = new Dictionary<int, RectTransform>();

        private BallGameManage ballGameManage
        {
            get
            {
                return FenraTra.Instance.DataCenter.Get<GameMainBall>(BallConst.key).ballGameManage;
            }
        }

        private void Start()
        {
            screenRect = new Rect(0, 0, Screen.width, Screen.height);
            InitButton();
            UpdateRanking();
            ballGameManage.audioSourceManage.PlayAudio(BallAudioSourceManage.AudioSourceEnum.readyGo);
            // Invoke looks the method up by its name string, so renaming GameStart stops the game
            // from unpausing.
            Invoke("GameStart", 1.7f);
        }

        private void GameStart()
        {
            ballGameManage.isPause = false;
        }

        private void InitButton()
        {
            backBtn.onClick.AddListener(OnBackBtn);
        }

        private void OnBackBtn()
        {
            ballGameManage.audioSourceManage.StopAudio();

            FenraTra.Instance.DataNetMgr.Send(new ButtonClick() { ButtonID = BallConst.ButtonID_220002 });

            // In the standalone mini-game mode, the back button returns to this game's own hall
            // instead of switching games.
            if (FenraTra.Instance.JustSmallGame)
            {
                Destroy(ballGameManage.gameScene.gameObject);
                ballGameManage.gameMainBall.WinMgr.CloseAll(false);
                ballGameManage.gameMainBall.WinMgr.CreateUIByPath(BallConst.UIBallHall, true);
                return;
            }

            // Otherwise the match is paused, control switches to the "Hall" game, and gravity is
            // set to 9.8 downwards along the y axis.
            FenraTra.Instance.DataCenter.Get<GameMainBall>(BallConst.key).ballGameManage.isPause = true;



            FenraTra.Instance.GameCenter.SwitchGame("Hall");

            Physics.gravity = new Vector3(0, -9.8f, 0);
        }

        public void InitUiNameDict(int key, string name)
        {
            GameObject textClone = Instantiate(uiName.gameObject, uiNamesParent.transform);
            Text text = textClone.GetComponent<Text>();
            text.text = name;
            // Assigning by key replaces the stored label for a key that is added again.
            uiNameDict[key] = text.GetComponent<RectTransform>();
        }
        /// <summary>
        /// 播放连杀击杀动画
        /// </summary>
        public void PlayKillUiAnim(int kill)
        {
            // Clamping keeps the index between 1 and 10, so killSprites needs at least 11 entries
            // and entry 0 is never shown. A 14-kill streak shows killSprites[10].
            kill = Mathf.Clamp(kill, 1, 10);
            killNum.sprite = killSprites[kill];
            Animator animator = killNum.GetComponentInParent<Animator>();
            animator.Play("Ani-Ui-JS");
        }

        public void UpdateRanking()
        {
            Dictionary<int, BallInput> dict = ballGameManage.ballInputDict;
            foreach (KeyValuePair<int, BallInput> item in dict)
            {
                BallDataSystem dataSystem = item.Value.dataSystem;
                // A player with ranking 0 has no final place yet and goes into the top three slots
                // by chairID 0 to 2; players ranked 1 to 3 go to their own slot. Players are
                // visited in dictionary order, so a later player overwrites an earlier name in the
                // same slot.
                if (dataSystem.ranking == 0)
                {
                    int chairID = dataSystem.chairID;
                    switch (chairID)
                    {
                        case 0:
                            firstRankingText.text = dataSystem.selfName;
                            break;
                        case 1:
                            secondRankingText.text = dataSystem.selfName;
                            break;
                        case 2:
                            thirdlyRankingText.text = dataSystem.selfName;
                            break;
                        default:
                            break;
                    }
                }
                else if (dataSystem.ranking == 1)
                {
                    firstRankingText.text = dataSystem.selfName;
                }
                else if (dataSystem.ranking == 2)
                {
                    secondRankingText.text = dataSystem.selfName;
                }
                else if (dataSystem.ranking == 3)
                {
                    thirdlyRankingText.text = dataSystem.selfName;
                }

                // The local player's row is rewritten on each pass with the same values, and an
                // unranked player (0) is shown as 1. With no players in the dictionary, this row
                // is not updated.
                BallDataSystem dataSystem2 = ballGameManage.selfBallInput.dataSystem;
                selfName.text = dataSystem2.selfName;
                int ranking = dataSystem2.ranking == 0 ? 1 : dataSystem2.ranking;
                selfRankingText.text = ranking.ToString();
            }
        }

        public void UpdataKillText(string deadName, string murdererName)
        {

        }

        public void UpdataUiNamePos(int key, Vector3 pos)
        {
            // Points behind the camera also map to screen coordinates, so a label is shown only
            // for a point in front of the camera (positive depth) that lands on the screen.
            Vector3 screenPos = Camera.main.WorldToScreenPoint(pos);
            RectTransform rect = uiNameDict[key];
            if (screenPos.z > 0 && screenRect.Contains(screenPos))
            {
                rect.anchoredPosition = screenPos;
                rect.gameObject.SetActive(true);
            }
            else
            {
                rect.gameObject.SetActive(false);
            }
        }
    }
}
