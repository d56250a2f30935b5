/*
 * Persistent root object that builds the game's managers, reports device info and a launch click
 * through NetMgr, starts the root game and ticks every manager each frame. Awake constructs the
 * managers and publishes Instance, so Start and other scripts' Start methods can use them. On quit
 * it reports the play time before logging is closed.
 */
using DG.Tweening;
using Pelvevan.Core;
using Pelvevan.DataNet;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using PrireLor;
using PrireLor.AD;
using PrireLor.Net;
using PrireLor.UI;
using Scene = UnityEngine.SceneManagement.Scene;
namespace Pelvevan.Main
{
    public class FenraTra : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake and never cleared, so it points at the last FenraTra that woke.
        /// </summary>
        public static FenraTra Instance;
        private GameCenter _gamecenter = null;
        private DataCenter _datacenter = null;
        private HeadTool _headTool = null;
        private NetMgr _dataNetMgr = null;
        private ADMgr _aDMgr;
        public bool JustSmallGame
        {
            get
            {
                // Always true; nothing changes it.
                return true;
            }
        }

        public  GameCenter GameCenter
        {
            get { return _gamecenter; }

        }
        public  DataCenter DataCenter
        {
            get { return _datacenter; }

        }
        public GameInfo GameInfo { get; private set; }
        public HeadTool HeadTool
        {
            get { return _headTool; }
        }

        public NetMgr DataNetMgr
        {
            get { return _dataNetMgr; }
        }
        /// <summary>
        /// 广告管理单元
        /// </summary>
        public ADMgr  ADMgr
        {
            get { return _aDMgr; }
        }

        void Awake()
        {
            Instance = this;
            // DontDestroyOnLoad keeps this object and its managers alive across scene switches.
            DontDestroyOnLoad(gameObject);

            _gamecenter = new GameCenter();

            _datacenter = new DataCenter();

            GameInfo = new GameInfo();
            _headTool = new HeadTool(this);

         

            // IniGame
            _dataNetMgr = new NetMgr("http://stats.example/GameStatic.asmx/GameStaticData");


            _aDMgr = ADMgr.Creat();
            LogHelper.Init();
        }
        void Start()
        {


           
            LoginUserInfo userInfo = new LoginUserInfo();
            userInfo.IP = CommonTool.LocalIPAddress();
            userInfo.PhoneModel =CommonTool.GetPhoneBrand();
            userInfo.SystemBuild = CommonTool.GetOsVersion();
            userInfo.TeleOperators = CommonTool.GetOperators();
            _dataNetMgr.Send(userInfo);


            // ButtonID 0 is sent once per launch, right after the login info.
            _dataNetMgr.Send(new ButtonClick() { ButtonID = 0 });


            _gamecenter.SwitchGame(GameInfo.RootGame);
        }
        void Update()
        {
    
            // Each manager is ticked once per frame in this order, and the synchronization
            // context's Update runs last.
            _gamecenter.OnUpdate();
            _dataNetMgr.OnUpdate();
            _aDMgr.OnUpdate();

            PrireLor.Net.OneThreadSynchronizationContext.Instance.Update();
        }
        private void OnApplicationQuit()
        {

          
            // Times is whole seconds since startup, truncated, so 125.9 becomes 125; this send
            // happens before LogHelper.OnGameOver.
            _dataNetMgr.Send(new StaticTime() { TimeType = 1, Times = (int)Time.realtimeSinceStartup });
            LogHelper.OnGameOver();
        }


       
      
    }
}
