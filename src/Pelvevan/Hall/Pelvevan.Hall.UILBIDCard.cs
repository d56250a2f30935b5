/*
 * Lets the player submit an ID number and real name as a personal-info change. The input listeners
 * cache the typed values, the confirm button checks that neither is empty, and then it sends a
 * modify-personal request on the login socket. While the panel is enabled it listens for the
 * "StrPassPortID" event, which confirms the change and stores the real name locally. Both inputs
 * are cleared on every enable.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Pelvevan.Hall {
        public class UILBIDCard : UILBBase {
                public InputField input_IDCard;
                public InputField input_ReadName;
                public Button btn_SureBtn;

                /// <summary>
                /// Filled from onValueChanged; they stay null until the user first edits an input,
                /// and IsNullOrEmpty below treats that as empty.
                /// </summary>
                private string idCard;
                private string realName;

                protected override void OnEnable() {
                        base.OnEnable();
                        input_IDCard.text = string.Empty;
                        input_ReadName.text = string.Empty;
                        // Registered on each enable and removed in OnDisable, so a success event
                        // only reaches this panel while it is enabled.
                        EventDispatchSync.EventDispatch.RegisterReceiver<object>("StrPassPortID", OnChangeSuccessed);
                }

                protected override void OnDisable() {
                        base.OnDisable();
                        EventDispatchSync.EventDispatch.UnRegisterReceiver<object>("StrPassPortID", OnChangeSuccessed);
                }

                private void Start() {
                        // Listeners are added once in Start rather than on each enable, so showing
                        // and hiding the panel never stacks duplicates.
                        input_IDCard.onValueChanged.AddListener(OnInputIDCardValueChanged);
                        input_ReadName.onValueChanged.AddListener(OnInputRealNameValueChanged);
                        btn_SureBtn.onClick.AddListener(OnSureButtonClick);
                }

                private void OnInputIDCardValueChanged(string value) {
                        idCard = value;
                }

                private void OnInputRealNameValueChanged(string value) {
                        realName = value;
                }

                private void OnSureButtonClick() {
                        if (string.IsNullOrEmpty(idCard)) {
                                mainHall.UISimpleMsg.ShowSimpleMsg("身份证号不能为空", 1);
                                return;
                        }

                        if (string.IsNullOrEmpty(realName)) {
                                mainHall.UISimpleMsg.ShowSimpleMsg("名称不能为空", 1);
                                return;
                        }

                        // The request object comes from PersonalData. Only its type, name and ID
                        // are set here, and they are read from the inputs directly rather than
                        // from the cached fields.
                        var dataInfo = mainHall.PersonalData.GetPBFModifyPersonalInfo();
                        dataInfo.Value.Type = ProtobufLogin.ModifyPersonalType.StrPassPortId;
                        dataInfo.Value.StrRealName = input_ReadName.text;
                        dataInfo.Value.StrPassPortID = input_IDCard.text;
                        mainHall.NetMgr.SendPacket(dataInfo, Login.NetMessagesPBF.C_MDM_MB_LOBBY, Login.NetMessagesPBF.C_SUB_MB_LOBBY_ModifyPersonal, PrireLor.Net.enSocketType.Login);
                }

                private void OnChangeSuccessed(object obj) {
                        mainHall.UISimpleMsg.ShowSimpleMsg("修改成功", 1);
                        // Only the real name is written back to PersonalData; the ID number is not
                        // stored here.
                        mainHall.PersonalData.SetKeyValue("StrRealName", input_ReadName.text);
                }
        }
}
