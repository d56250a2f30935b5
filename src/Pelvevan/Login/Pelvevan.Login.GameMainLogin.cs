/*
 * Login module. On init it takes the shared asset store, creates its own UI and network managers,
 * registers the network manager as the game session and opens the login prefab. Update polls the
 * network manager each frame, and OnClearData closes all windows and clears the network state.
 */
using Pelvevan.Core;
using Pelvevan.Main;
using PrireLor.Net;
using PrireLor.UI;
using XAsset;

namespace Pelvevan.Login {
        public class GameMainLogin : GameMainC {
                public const string UILogin = "Assets/Games/Login/Prefabs/UI/UILogin.prefab";
                [UnityEngine.HideInInspector]
                public Assets Assets;
                public UIMgr WinMgr;
                public NetMgr NetMgr;

                public override string Key {
                        get { return "Login"; }
                }

                protected override void OnInit() {
                        base.OnInit();
                        Assets = FenraTra.Instance.GameCenter.Assets;
                        WinMgr = new UIMgr(Assets);
                        NetMgr = new NetMgr();
                        InitNet();
                        WinMgr.CreateUIByPath(UILogin, true);
                }

                private void InitNet() {
                        FenraTra.Instance.GameInfo.SetSession(NetMgr);
                }

                /// <summary>
                /// Unity calls Update only while this component is enabled, so polling stops when
                /// it is disabled.
                /// </summary>
                private void Update() {
                        NetMgr.OnUpdate();
                }

                protected override void OnClearData() {
                        base.OnClearData();
                        WinMgr.CloseAll(true);
                        NetMgr.ClearAll();
                }
        }
}
