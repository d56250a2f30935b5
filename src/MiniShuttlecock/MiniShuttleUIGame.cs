/*
 * Runs the HUD of a shuttlecock mini game. In Awake one MonoBehaviour registers itself with the
 * game manager singleton, subscribes to its start, prepare, min-game-over and settle events, and
 * switches serializable sub-panels (main menu, round banner, score, settlement, joystick, layout
 * settings) in response. Input comes from held move buttons, a drag joystick and attack or skill
 * buttons. Steering goes into the shared curHorizontal; actions call the local player directly,
 * and both are skipped in the MinOver state. Each frame Update eases the power bar colours,
 * applies curHorizontal as movement and refreshes the power fill.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PrireLor.UI;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using System.Linq;

namespace MiniShuttlecock
{
    public class MiniShuttleUIGame : UIBase
    {
        public override UIType UIType => UIType.SceneUI;
        //*** 玩家操作
        public Button leftMoveBT;
        public Button rightMoveBT;
        public Button AttackBT;
        public Button AggravateAttackBT;
        public Button Skill1BT;
        public Button ExitGameBT;
        public Image LeftPlayerPower;
        public Image RightPlayerPower;
        Color leftCurColor = Color.white;
        Color rightCurColor = Color.white;
        /// <summary>
        /// Colour the left power bar eases toward in Update. It starts as colorPowerList[2] and is
        /// replaced by SetColor.
        /// </summary>
        Color leftTargetColor;
        Color rightTargetColor;
        public RectTransform SkillView;
        public RectTransform MoveView;
        public RectTransform PowerView;
        /// <summary>
        /// SetColor uses its index here directly, so with three entries only indices 0 to 2 are
        /// valid.
        /// </summary>
        public Color[] colorPowerList = new Color[3];

        //*** ShuttleUI
        public UIMain UIMain;
        public UIGameOver UIGameOver;
        public UIGameScore UIGameScore;
        public UIGameSettle UIGameSettle;
        public UIMoveControl UIMoveControl;
        public UIViewSetting UIViewSetting;
        /// <summary>
        /// Shared steering value. The joystick writes ±0.1 and the move buttons write ±1 or 0.
        /// MoveControl multiplies it by 10, so the joystick gives ±1 and a held button gives ±10.
        /// </summary>
        private float curHorizontal;
        /// <summary>
        /// Records which move button is held so the two buttons exclude each other; each is cleared
        /// when its button reports 0.
        /// </summary>
        bool IsLeftControl;
        bool IsRightControl;

        /// <summary>
        /// Power is divided by 100 to fill the bar, so a power of 45 gives a fill of 0.45. Nothing
        /// updates until both players exist.
        /// </summary>
        public void UpdatePlayerPower()
        {
            if (MiniShuttleGameMgr.Instance.GameData.my == null || MiniShuttleGameMgr.Instance.GameData.enemy == null) return;
            LeftPlayerPower.fillAmount = MiniShuttleGameMgr.Instance.GameData.my.GetPowerValue()/100f;
            RightPlayerPower.fillAmount = MiniShuttleGameMgr.Instance.GameData.enemy.GetPowerValue()/100f;
        }

        /// <summary>
        /// Wiring happens here rather than in Start so the manager's events and the sub-panels are
        /// ready before any button listener added in Start can fire.
        /// </summary>
        void Awake()
        {
            MiniShuttleGameMgr.Instance.uiGame = this;
            MiniShuttleGameMgr.Instance.OnGameStart += OnGameStart;
            MiniShuttleGameMgr.Instance.OnMinGameOver += OnGameOver;
            MiniShuttleGameMgr.Instance.OnGameSettle += OnGameSettle;
            MiniShuttleGameMgr.Instance.OnGamePrepare += OnGamePrepare;

            // Joystick directions are turned into curHorizontal by OnUIMoveControl.
            UIMoveControl.OnUIMoveControl += OnUIMoveControl;

            UIMoveControl.InitData();
            UIMain.InitData(this);
            UIGameSettle.InitData(this);
            UIViewSetting.InitData(this);
            UIGameOver.InitData();
            UIViewSetting.OnViewLayoutUP = OnViewLayoutUP;
            // Applies the stored button positions once at startup. Later layout changes arrive
            // through the delegate assigned just above.
            OnViewLayoutUP();

            leftTargetColor = colorPowerList[2];
            rightTargetColor = colorPowerList[2];
        }
        /// <summary>
        /// EPlayerChair.None matches neither branch and leaves both target colours unchanged.
        /// </summary>
        public void SetColor(EPlayerChair player,int index)
        {
            if(player == EPlayerChair.Left)
            {
                leftTargetColor = colorPowerList[index];
            }
            else if(player == EPlayerChair.Right)
            {
                rightTargetColor = colorPowerList[index];
            }
        }
        private void OnViewLayoutUP()
        {
            AttackBT.GetComponent<RectTransform>().anchoredPosition = UIViewLocalData.GetAttackBTPos;
            AggravateAttackBT.GetComponent<RectTransform>().anchoredPosition = UIViewLocalData.GetAggravateAttackBTPos;
            Skill1BT.GetComponent<RectTransform>().anchoredPosition= UIViewLocalData.GetSkillBTPos;
        }

        /// <summary>
        /// Any direction other than Left, Right or None leaves curHorizontal as it was.
        /// </summary>
        private void OnUIMoveControl(EDirection direction)
        {
            if (direction == EDirection.Left)
            {
                curHorizontal = -0.1f;
            }
            else if (direction == EDirection.Right)
            {
                curHorizontal = 0.1f;
            }
            else if (direction == EDirection.None)
            {
                curHorizontal = 0;    
            }
        }

        /// <summary>
        /// Shows the in-play views, hides the main menu and hands the configured game time to the
        /// score panel.
        /// </summary>
        private void OnGameStart()
        {
            SkillView.gameObject.SetActive(true);
            MoveView.gameObject.SetActive(true);
            UIGameScore.rectTransform.gameObject.SetActive(true);
            PowerView.gameObject.SetActive(true);

            UIMain.SetActive(false);
            UIGameScore.SetTime(ShuttleConfigMgr.GameData.gameTime);

            // The round banner appears here only for the very first game, when both indices are 1,
            // and uses the left chair text. Later banners come from OnGameOver.
            if(MiniShuttleGameMgr.Instance.GameData.GetCurMinGameIndex == 1 && MiniShuttleGameMgr.Instance.GameData.GetCurMaxGameIndex ==1)
                UIGameOver.SetActive(true,MiniShuttleGameMgr.Instance.GameData.GetCurGameIndexStr,EPlayerChair.Left);
           
        }
        /// <summary>
        /// Reverses OnGameStart. The score is still refreshed while hidden so it is current when
        /// the panel next appears.
        /// </summary>
        private void OnGamePrepare()
        {
            SkillView.gameObject.SetActive(false);
            MoveView.gameObject.SetActive(false);
            UIGameScore.rectTransform.gameObject.SetActive(false);
            UIGameSettle.SetActive(false, false);
            PowerView.gameObject.SetActive(false);

            UIMain.SetActive(true);
            UIGameScore.UpdateScore(MiniShuttleGameMgr.Instance.GameData.curLeftScore, MiniShuttleGameMgr.Instance.GameData.curRightScore);
        }

        /// <summary>
        /// After a loss the revive countdown runs first. The settlement screen appears only if the
        /// countdown finishes without an ad being chosen. A win shows the settlement at once.
        /// </summary>
        private void OnGameSettle(bool isWin)
        {
            if (!isWin)
            {
                UIGameSettle.PlayAdvertising(() => { UIGameSettle.SetActive(true, isWin);} );
            }
            else
            UIGameSettle.SetActive(true,isWin);
        }

        public void Start()
        {
            AttackBT.onClick.AddListener(() => { OnAttack(); });
            AggravateAttackBT.onClick.AddListener(() => { OnAggravateAttack(); });
            Skill1BT.onClick.AddListener(() => { OnSkill1BT(); });
            ExitGameBT.onClick.AddListener(() => { OnExitGame();});
            // The move buttons steer while held: -1 or 1 on press, 0 on release.
            UIEventListener leftListener = leftMoveBT.gameObject.AddComponent<UIEventListener>();
            // Both buttons use pointer down and up rather than onClick, so holding a button keeps
            // steering until it is released.
            leftListener.onPointerDown = (go, e) => { LeftControl(-1); };
            leftListener.onPointerUp = (go, e) => { LeftControl(0); };
            UIEventListener rightListener = rightMoveBT.gameObject.AddComponent<UIEventListener>();
            rightListener.onPointerDown = (go, e) => { RightControl(1); };
            rightListener.onPointerUp = (go, e) => { RightControl(0); };
        }

        /// <summary>
        /// The score is refreshed on every min-game over. The banner shows only in the MinOver
        /// state and before the last game. For example, with minGameCount 3 and maxGameCount 3 the
        /// total is 9, so banners follow games 1 to 8. The text colour comes from the chair of the
        /// player who serves next.
        /// </summary>
        private void OnGameOver()
        {
            UIGameScore.UpdateScore(MiniShuttleGameMgr.Instance.GameData.curLeftScore, MiniShuttleGameMgr.Instance.GameData.curRightScore);

            if (MiniShuttleGameMgr.Instance.GetGameState == EGameState.MinOver && MiniShuttleGameMgr.Instance.GameData.GetCurMinGameIndex < MiniShuttlecockData.minGameCount * MiniShuttlecockData.maxGameCount)
                UIGameOver.SetActive(true,MiniShuttleGameMgr.Instance.GameData.GetCurGameIndexStr,MiniShuttleGameMgr.Instance.GameData.ServeBallPlayer.GetChairType());
        }
        public void OnReset()
        {

        }
        /// <summary>
        /// Does nothing unless the singleton instance exists.
        /// </summary>
        public void OnExitGame()
        {
            if (Pelvevan.Main.FenraTra.Instance)
            {
                Pelvevan.Main.FenraTra.Instance.GameCenter.SwitchGame("Hall");
            }
        }
        /// <summary>
        /// Ignored while the right button holds control. For example, pressing left sets -1 and the
        /// flag. A right press is then dropped until left's release sets 0 and clears the flag.
        /// </summary>
        public void LeftControl(float value)
        {
            if (IsRightControl) return;
            curHorizontal = value;
            IsLeftControl = curHorizontal != 0;
        }
        public void RightControl(float value)
        {
            if (IsLeftControl) return;
            curHorizontal = value;
            IsRightControl = curHorizontal != 0;
        }
        /// <summary>
        /// Skipped whenever the Horizontal input axis is non-zero, so keyboard or gamepad input
        /// overrides the on-screen controls on that frame. Otherwise curHorizontal × 10 is sent to
        /// the local player.
        /// </summary>
        public void MoveControl()
        {
            if (MiniShuttleGameMgr.Instance.GetGameState != EGameState.MinOver && MiniShuttleGameMgr.Instance.GameData.my != null && Input.GetAxis("Horizontal") == 0)
                MiniShuttleGameMgr.Instance.GameData.my.MoveControl(this.curHorizontal * 10);
        }
        /// <summary>
        /// The attack and skill handlers share one guard: no action in the MinOver state or before
        /// the local player exists.
        /// </summary>
        public void OnAttack()
        {
            if (MiniShuttleGameMgr.Instance.GetGameState != EGameState.MinOver && MiniShuttleGameMgr.Instance.GameData.my != null)
                MiniShuttleGameMgr.Instance.GameData.my.Attack();

        }
        public void OnAggravateAttack()
        {
            if (MiniShuttleGameMgr.Instance.GetGameState != EGameState.MinOver && MiniShuttleGameMgr.Instance.GameData.my != null)
                MiniShuttleGameMgr.Instance.GameData.my.AggravateAttack();
        }
        public void OnSkill1BT()
        {
            if (MiniShuttleGameMgr.Instance.GetGameState != EGameState.MinOver && MiniShuttleGameMgr.Instance.GameData.my != null)
                MiniShuttleGameMgr.Instance.GameData.my.Skill_1();
        }

        /// <summary>
        /// Each frame the lerp closes 20% of the remaining colour gap, so after three frames about
        /// 51% of the gap (0.8³) is left. The fade speed therefore depends on frame rate.
        /// </summary>
        void Update()
        {
            LeftPlayerPower.color = Color.Lerp(LeftPlayerPower.color, leftTargetColor, 0.2f);
            RightPlayerPower.color = Color.Lerp(RightPlayerPower.color, rightTargetColor, 0.2f);
            MoveControl();
            UpdatePlayerPower();
            if (this.UIGameScore !=null)
            {
                this.UIGameScore.OnUpdate();
            }
        }
    }

    #region
    /// <summary>
    /// 比赛结束游戏场次显示 
    /// </summary>
    [Serializable]
    public class UIGameOver
    {
        MiniShuttleUIGame UIgame;
        public RectTransform rectTransform;
        public Text text0;
        public Text text1;
        private Tweener scale;
        public AnimationCurve scaleCurve;
        public void InitData()
        {
            SetActive(false,null,EPlayerChair.None);
        }

        /// <summary>
        /// Shows str0 on the first text line. The second line comes from otherConfig[0] in blue for
        /// Left or otherConfig[1] in red for Right. None leaves that line's text and colour as they
        /// were.
        /// </summary>
        public void SetActive(bool active,string str0, EPlayerChair chair)
        {
            if(active)
            {
                text0.text = str0;
                if (chair == EPlayerChair.Left)
                {
                    text1.text = ShuttleConfigMgr.GameData.otherConfig[0].content;
                    text1.color = Color.blue;
                }
                else if (chair == EPlayerChair.Right)
                {
                    text1.text = ShuttleConfigMgr.GameData.otherConfig[1].content;
                    text1.color = Color.red;
                }
                // Starts at 0.75 scale and grows to 1 over 0.5 seconds along scaleCurve.
                rectTransform.localScale = Vector3.one * 0.75f;
                rectTransform.gameObject.SetActive(active);
                if (scale != null && scale.IsPlaying())
                    scale.Kill();
                scale = rectTransform.DOScale(1f,0.5f);
                scale.SetEase(scaleCurve);
                // A zero-length tween delayed two seconds hides the banner when it completes.
                // Because scale is reassigned here, the Kill at the next call targets this hide
                // tween, not the grow tween.
                scale = rectTransform.DOScale(1, 0).SetDelay(2).OnComplete(()=> { SetActive(false,null,EPlayerChair.None);});
            }
            else
            {
                rectTransform.gameObject.SetActive(active);
            }
        }
    }

    /// <summary>
    /// 游戏中的分数UI
    /// </summary>
    [Serializable]
    public class UIGameScore
    {
        MiniShuttleUIGame UIgame;
        public RectTransform rectTransform;
        public Text TimeText;
        public Text leftScore;
        public Text rightScore;
        const int maxScore = 5;
        bool isTimeCount = false;
        int endTime;
        float perTime;
        /// <summary>
        /// TimeText is given the count of games won by each side, for example "2 : 1", not a clock.
        /// </summary>
        public void UpdateScore(int left,int right)
        {
            leftScore.text = left.ToString();
            rightScore.text = right.ToString();
            TimeText.text = MiniShuttleGameMgr.Instance.GameData.curLeftWinGame + " : "+ MiniShuttleGameMgr.Instance.GameData.curRightWinGame;
        }

        /// <summary>
        /// Formats seconds as m:ss, so 125 gives "2:05". A negative time such as -5 gives minute 0
        /// and seconds clamped to 0, shows "0:00" and also calls OnTimeOver.
        /// </summary>
        private void UpdateTime(int time)
        {


            int minute = time / 60;
            int seconds = time % 60;
            minute = Mathf.Clamp(minute, 0, int.MaxValue);
            seconds = Mathf.Clamp(seconds, 0, int.MaxValue);
            TimeText.text = string.Format("{0}:{1}", minute, seconds >= 10 ? seconds.ToString() : "0" + seconds.ToString());
            if(minute == 0 && seconds == 0)
            {
                MiniShuttleGameMgr.Instance.OnTimeOver();
            }
            //最后20秒播放缩放动画
            if (time <= 20)
            {
                // From() plays each call's scale animation from 1.5 back down to the current
                // scale, so the text pulses once per call during the last 20 seconds.
                TimeText.rectTransform.DOScale(1.5f, 0.5f).From();
                return;
            }
        }
        public void SetTime(int second)
        {
        }

        public  void OnUpdate()
        {
        }
    }

    /// <summary>
    /// 游戏结束结算UI
    /// </summary>
    [Serializable]
    public class UIGameSettle
    {
        MiniShuttleUIGame UIgame;
        public RectTransform rectTransform;

        //***总结算
        public RectTransform win;
        public RectTransform lose;
        public Button TryAgain;

        public Button Advertising;
        public UIShuttleGrading GradingCode;//总段位
        public RectTransform ScoreRect;
        public Text gold;
        public Text grading;

        public RectTransform AdvertisingRect;
        public Image AdvertisingFill;
        public Button Advertising0;
        public Button Advertising1;

        /// <summary>
        /// Set once the player taps an ad button. It blocks further taps and stops the countdown's
        /// completion from opening the settlement screen.
        /// </summary>
        bool isLookReviveAD;
        DG.Tweening.Tweener anim;
        /// <summary>
        /// The Advertising button sends type 0; Advertising0 and Advertising1 both send type 1.
        /// </summary>
        public void InitData(MiniShuttleUIGame UIgame)
        {
            this.UIgame = UIgame;
            GradingCode.InitData();
            TryAgain.onClick.AddListener(OnTryAgain);
            Advertising.onClick.AddListener(() => { OnAdvertising(0); });
            Advertising0.onClick.AddListener(() => { OnAdvertising(1); });
            Advertising1.onClick.AddListener(() => { OnAdvertising(1); });
        }

        /// <summary>
        /// Hides every section and the root. SetActive and PlayAdvertising call it first and then
        /// enable only what they need.
        /// </summary>
        public void DefineViewShow()
        {
            GradingCode.gameObject.SetActive(false);
            ScoreRect.gameObject.SetActive(false);
            win.gameObject.SetActive(false);
            AdvertisingRect.gameObject.SetActive(false);
            lose.gameObject.SetActive(false);
            rectTransform.gameObject.SetActive(false);
    }
        private void OnTryAgain()
        {
            Debug.Log("OnWin_BT");
            MiniShuttleGameMgr.Instance.SetGameState(EGameState.Hall, null);
        }
        /// <summary>
        /// Kills the countdown so it cannot complete. For type 1 the manager gets a callback that
        /// reopens settlement as a loss; type 0 passes no completion.
        /// </summary>
        private void OnAdvertising(int type)
        {

            if (isLookReviveAD)
                return;
            if (anim != null && anim.IsPlaying())
                anim.Kill();
            isLookReviveAD = true;
            Action viewShow = () => {  DefineViewShow(); };
            Action OnComplete = type == 1 ? () => {  UIgame.UIGameSettle.SetActive(true, false); } : (Action)null;
            MiniShuttleGameMgr.Instance.OnAdvertising(type, viewShow, OnComplete);
        }

        /// <summary>
        /// The grading shown is the level after this game's gain, found by looking up
        /// GetGradingLevel() plus curAddGrading.
        /// </summary>
        public void SetActive(bool active, bool isWin)
        {
            if (active)
            {
                DefineViewShow();
                GradingCode.gameObject.SetActive(true);
                ScoreRect.gameObject.SetActive(true);
                win.gameObject.SetActive(isWin);
                AdvertisingRect.gameObject.SetActive(false);
                lose.gameObject.SetActive(!isWin);
                rectTransform.gameObject.SetActive(true);
                GradingCode.UpdataGradingData(MiniShuttleGameMgr.Instance.GameData.GetLocalGameData(MiniShuttleGameMgr.Instance.GameData.GetGradingLevel() + MiniShuttleGameMgr.Instance.GameData.curAddGrading));
                UpdateViewData(MiniShuttleGameMgr.Instance.GameData.curAddGold, MiniShuttleGameMgr.Instance.GameData.curAddGrading);
            }
            else
            {
                AdvertisingRect.gameObject.SetActive(false);
                rectTransform.gameObject.SetActive(false);
            }
        }
        /// <summary>
        /// Non-negative values get a plus sign: 30 becomes "+30", 0 becomes "+0" and -5 stays "-5".
        /// </summary>
        public void UpdateViewData(int gold,int grading)
        {
            this.gold.text =  gold < 0 ? gold.ToString():( "+" + gold.ToString());
            this.grading.text = grading < 0 ? grading.ToString():("+" +grading.ToString());
        }
        /// <summary>
        /// Resets the ad flag and shows the ad section. The fill drains linearly from 1 to 0 over 5
        /// seconds through the captured local myValue. On completion OnComplete runs only if no ad
        /// was chosen.
        /// </summary>
        public void PlayAdvertising(Action OnComplete)
        {
            DefineViewShow();
            isLookReviveAD = false;
            ScoreRect.gameObject.SetActive(false);
            win.gameObject.SetActive(false);
            rectTransform.gameObject.SetActive(true);
            AdvertisingRect.gameObject.SetActive(true);
            float myValue = 1;
            if(anim != null && anim.IsPlaying())
                anim.Kill();
            anim = DOTween.To(() => myValue, (float x) => myValue = x, 0, 5);
            anim.SetEase(Ease.Linear);
            anim.OnUpdate(()=> {  AdvertisingFill.fillAmount = myValue; });
            anim.OnComplete(()=> { if (!isLookReviveAD && OnComplete != null) OnComplete();});
        }
    }

    /// <summary>
    /// 主游戏Play界面
    /// </summary>
    [Serializable]
    public class UIMain
    {
        MiniShuttleUIGame UIgame;
        public RectTransform rectTransform;
        public RectTransform mainMask;
        public Button startBT;
        public RectTransform SettingMenu;
        public Button OpenSetting;
        public Button CloseSetting;
        public Button SetViewlayout;
        public Text gold;
        public UIShuttleGrading GradingCode;

        public RectTransform menuListParent;
        /// <summary>
        /// Maps the toggles under menuListParent by their GameObject names.
        /// </summary>
        private Dictionary<string, Toggle> SetMenuDic = new Dictionary<string, Toggle>();

        public void InitData( MiniShuttleUIGame ui)
        {
            UIgame = ui;
            GradingCode.InitData();
            startBT.onClick.AddListener(() => { MiniShuttleGameMgr.Instance.SetGameState(EGameState.Start, null); });
            OpenSetting.onClick.AddListener(() => { OpenSettingView(true); });
            CloseSetting.onClick.AddListener(() => { OpenSettingView(false); });
            SetViewlayout.onClick.AddListener(() => { OpenUIViewSetting(); });
            OpenSettingView(false);
            MiniShuttleGameMgr.Instance.GameData.OnGoldUpdate += OnUpdataGold;
            OnUpdataGold(MiniShuttleGameMgr.Instance.GameData.GetMyGold);

            //SetTogle

            Toggle[] allToggles = menuListParent.GetComponentsInChildren<Toggle>();
            // ToDictionary throws if two toggles share a name. UpdataMusicSetting then needs
            // toggles named "music", "sound" and "shake", or the lookup throws.
            SetMenuDic = allToggles.ToDictionary(a => a.name, a => a); 
            // Syncs the toggles from stored settings before the listeners are attached, so this
            // first assignment cannot call OnSetMenu.
            UpdataMusicSetting();
            foreach (var item in SetMenuDic)
            {              
                    // Each listener sends its own toggle's name so OnSetMenu knows which setting
                    // changed.
                    item.Value.onValueChanged.AddListener((a)=> { OnSetMenu( a, item.Key); });
                
            }

        }
        /// <summary>
        /// Stores the setting for a known name, then resyncs every toggle from storage. Unknown
        /// names only trigger the resync.
        /// </summary>
        private void OnSetMenu(bool isOn, string name)
        {
            //"music","sound",shake
            if (name == "music") UIViewLocalData.GetSetMusic = isOn;
            else if (name == "sound") UIViewLocalData.GetSetSound = isOn;
            else if (name == "shake") UIViewLocalData.GetSetShake = isOn;
            UpdataMusicSetting();
        }

        private void UpdataMusicSetting()
        {
            SetMenuDic["music"].isOn = UIViewLocalData.GetSetMusic;
            SetMenuDic["sound"].isOn = UIViewLocalData.GetSetSound;
            SetMenuDic["shake"].isOn = UIViewLocalData.GetSetShake;
        }

        /// <summary>
        /// The grading display is refreshed only when the panel is shown.
        /// </summary>
        public void SetActive(bool active)
        {
            rectTransform.gameObject.SetActive(active);
            if(active)
            {
                UpdataData();
            }
        }
        public void UpdataData()
        {
            GradingCode.UpdataGradingData(MiniShuttleGameMgr.Instance.GameData.GetLocalGameData(MiniShuttleGameMgr.Instance.GameData.GetGradingLevel()));
        }


        public void OpenSettingView(bool active)
        {
            SettingMenu.gameObject.SetActive(active);
            CloseSetting.gameObject.SetActive(active);
        }
       
        /// <summary>
        /// Opens the layout editor and hides the settings menu, start button and mask.
        /// OnCloseUIViewSetting brings the start button and mask back.
        /// </summary>
        public void OpenUIViewSetting()
        {
            UIgame.UIViewSetting.SetActive(true);
            OpenSettingView(false);
            startBT.gameObject.SetActive(false);
            mainMask.gameObject.SetActive(false);
        }

        public void OnCloseUIViewSetting()
        {
            startBT.gameObject.SetActive(true);
            mainMask.gameObject.SetActive(true);
        }

        public void OnUpdataGold(int gold)
        {
            this.gold.text = gold.ToString();
        }
    }

    /// <summary>
    /// 游戏操作杆
    /// </summary>
    [Serializable]
    public class UIMoveControl
    {
        MiniShuttleUIGame UIgame;
        public RectTransform Canvas;
        public Image touchRange;
        public RectTransform hangBJ;
        public RectTransform handRect;
        public EDirection angle;
        Vector2 BeginDragPos;
        Vector2 initPos;
        /// <summary>
        /// Maximum knob offset from the press point, in screen pixels.
        /// </summary>
        float PositionRange = 80;
        bool isDrag;
        /// <summary>
        /// Drags shorter than this report EDirection.None.
        /// </summary>
        public float minJudgeDistance = 1;
        public Action<EDirection> OnUIMoveControl;

        /// <summary>
        /// Records the background's resting position so OnEndDrag can put it back.
        /// </summary>
        public void InitData()
        {
            UIEventListener eventListener = touchRange.gameObject.AddComponent<UIEventListener>();
            eventListener.onDrag = OnDrag;
            eventListener.onBeginDrag = OnBeginDrag;
            eventListener.onEndDrag = OnEndDrag;
            initPos = hangBJ.anchoredPosition;
        }
        /// <summary>
        /// Resets the joystick visuals and sends None, which sets curHorizontal to 0.
        /// </summary>
        private void OnEndDrag(GameObject go, UnityEngine.EventSystems.BaseEventData eventData)
        {
            isDrag = false;
            hangBJ.anchoredPosition = initPos;
            handRect.localPosition = Vector2.zero;
            if (OnUIMoveControl != null) {
                OnUIMoveControl(EDirection.None);
            }
        }

        /// <summary>
        /// Only drags that begin on the left half of the screen are accepted. For others isDrag
        /// stays false and OnDrag ignores them. The background jumps to the press point.
        /// </summary>
        private void OnBeginDrag(GameObject go, UnityEngine.EventSystems.BaseEventData eventData)
        {
            PointerEventData pointer = (PointerEventData)eventData;
            if (pointer.position.x > Screen.width / 2)
                return;

            hangBJ.anchoredPosition = MiniShuttleGameMgr.Instance.Utils.ScreenToCanvas(pointer.pressPosition, Canvas);
            BeginDragPos = pointer.pressPosition;
            isDrag = true;
        }

        /// <summary>
        /// The offset is clamped to 80 pixels: (120, 90), of length 150, becomes (64, 48). The y is
        /// then fixed to the start, so the knob moves only horizontally, here 64 to the right. The
        /// direction is judged from that flattened point, but the minimum-distance check uses the
        /// clamped, unflattened offset.
        /// </summary>
        private void OnDrag(GameObject go, UnityEngine.EventSystems.BaseEventData eventData)
        {
            if (!isDrag)
                return;
            PointerEventData pointer = (PointerEventData)eventData;
            //控制滑动距离
            Vector2 pot = pointer.position - pointer.pressPosition;
            if (pot.magnitude > PositionRange)
            {
                pot = PositionRange * pot.normalized;
            }
            Vector2 pos = BeginDragPos + pot;
            pos.y = BeginDragPos.y;
            handRect.anchoredPosition =  MiniShuttleGameMgr.Instance.Utils.ScreenToCanvas(pos, hangBJ);
            angle = MiniShuttleGameMgr.Instance.Utils.GetDirection(BeginDragPos, pos);
            if (pot.magnitude < minJudgeDistance)
            {
                angle = EDirection.None;
            }
            if (OnUIMoveControl != null) {
                OnUIMoveControl(angle);
            }
        }

    }
    #endregion
}
