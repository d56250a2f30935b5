/*
 * Lets the player pick a gender: each button sends a modify-personal request with 1 for boy or 0
 * for girl. A "DwGender" event received while the panel is enabled shows the success message. The
 * panel reports itself as a window-type UI.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using PrireLor.UI;

namespace Pelvevan.Hall {
        public class UILBSex : UILBBase {
                public Button btn_Boy;
                public Button btn_Gril;


                public override UIType UIType {
                        get { return UIType.WindowUI; }
                }

                protected override void Awake() {
                        base.Awake();
                        // The buttons are wired once in Awake, so repeated enables don't stack
                        // listeners; the event receiver, by contrast, follows enable and disable.
                        btn_Boy.onClick.AddListener(() => {
                                OnChangeGender(1);
                        });
                        btn_Gril.onClick.AddListener(() => {
                                OnChangeGender(0);
                        });
                }

                protected override void OnEnable() {
                        base.OnEnable();
                        EventDispatchSync.EventDispatch.RegisterReceiver<object>("DwGender", OnChanged);
                }

                protected override void OnDisable() {
                        base.OnDisable();
                        EventDispatchSync.EventDispatch.UnRegisterReceiver<object>("DwGender", OnChanged);
                }

                private void OnChangeGender(int index) {
                        var dataInfo = mainHall.PersonalData.GetPBFModifyPersonalInfo();
                        dataInfo.Value.Type = ProtobufLogin.ModifyPersonalType.DwGender;
                        // There is no check against the current gender, so choosing the same one
                        // again still sends a request.
                        dataInfo.Value.DwGender = index;
                        mainHall.NetMgr.SendPacket(dataInfo, Login.NetMessagesPBF.C_MDM_MB_LOBBY, Login.NetMessagesPBF.C_SUB_MB_LOBBY_ModifyPersonal, PrireLor.Net.enSocketType.Login);
                }

                private void OnChanged(object value) {
                        mainHall.UISimpleMsg.ShowSimpleMsg("修改成功", 1);
                }
        }
}
