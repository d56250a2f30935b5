/*
 * Sets up the hall's services when initialized: asset access, UI and network managers, settings,
 * player data, config and the language table, then opens the lobby and message box. Screens opened
 * by name are pushed on a stack so Escape closes the latest one. Clearing data closes all UI,
 * releases player data and empties the shared event dispatcher.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Pelvevan.Hall;
using PrireLor.UI;
using PrireLor.Net;
using Pelvevan.Main;
using Pelvevan.Core;
using XAsset;
using Pelvevan.Hall.EventDispatchSync;
using PrireLor.Common;

namespace Pelvevan.Hall
{
    public class GameMainHall : Pelvevan.Core.GameMainC
    {
        public const string MainPath = "Assets/Games/Hall/{0}.asset";
        public const string UIPath = "Assets/Games/Hall/Prefabs/UI/{0}.prefab";
        public const string DataPath = "Assets/Games/Hall/Prefabs/Data/{0}.asset";
        public const string UILobbyPath = "Assets/Games/Hall/Prefabs/UI/UILobby.prefab";
        public const string UISimpleBoxPath = "Assets/Games/Hall/Prefabs/UI/UISimpleBoxMgr.prefab";
        public const string ConfigPath= "Assets/Games/Hall/Prefabs/Config";

        private Assets Assets;
        public UIMgr UIMgr { get; set; }

        public NetMgr NetMgr { get; set; }
        public UISimpleMsg UISimpleMsg { get; set; }

        public Stack<UILBBase> UIStack;
        public string Testa;

        public PersonalData PersonalData { get; set; }
        public HallSettingData HallSettingData { get; set; }

        
        public ConfigManager ConfigManager{ get; set; }

        public LanguageScriptObject languageScriptObject { get; set; }
        public GameMainHall() : base()
        {

        }

        public override string Key { get { return "Hall"; } }

        protected override void OnInit()
        {
            base.OnInit();

            Assets = FenraTra.Instance.GameCenter.Assets;

            UIMgr = new UIMgr(Assets);
            // NetMgr must exist before InitNet and PersonalData, because both take it.
            NetMgr = new NetMgr();


            InitNet();
            UIStack = new Stack<UILBBase>();

            HallSettingData = Assets.Load<HallSettingData>(string.Format(DataPath, "HallSetting")).asset as HallSettingData;

            PersonalData = new PersonalData(NetMgr);

            ConfigManager = new ConfigManager(ConfigPath, Assets);
        
            // Loaded before the UIs below are created, so any LanguageResUpdate in them can read
            // it during Awake.
            languageScriptObject = Assets.Load<LanguageScriptObject>(string.Format(MainPath, "LanguageConfig")).asset as LanguageScriptObject;

            UIMgr.CreateUIByPath(UILobbyPath, true);
            UISimpleMsg = UIMgr.CreateUIByPath<UISimpleMsg>(UISimpleBoxPath, true);


            AndroidStatusBar.statusBarState = AndroidStatusBar.States.TranslucentOverContent;
        }

        private void InitNet()
        {
            FenraTra.Instance.GameInfo.SetSession(NetMgr);
        }

        private void Update()
        {
            NetMgr.OnUpdate();

            // Only screens opened through CreatUIByName are on the stack, so Escape never closes
            // the lobby or the message box; with an empty stack Escape is ignored.
            if (Input.GetKeyUp(KeyCode.Escape) && UIStack.Count > 0)
            {
                UILBBase uiNow = UIStack.Pop();
                uiNow.DoCloseUIAnimation();
                
            }

        }

        protected override void OnClearData()
        {
            base.OnClearData();
            UIMgr.CloseAll(true);
            NetMgr.ClearAll();
            // Release runs before the reference is dropped, so its DataCenter and network
            // subscriptions do not outlive it.
            PersonalData.Release();
            PersonalData = null;
            HallSettingData = null;
            ConfigManager = null;
            EventDispatch.Clear();
        }

        public void CreatUIByName(string name)
        {
            // For name "Setting" this opens Assets/Games/Hall/Prefabs/UI/Setting.prefab; the
            // prefab needs a UILBBase component for Escape to close it.
            UIStack.Push(UIMgr.CreateUIByPath(string.Format(UIPath, name), true).GetComponent<UILBBase>());
        }

    }
}
