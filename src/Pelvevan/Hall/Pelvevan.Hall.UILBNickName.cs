/*
 * Lets the player change their nickname. The input's change listener caches its value, and the
 * save button checks that it is neither empty nor longer than 12 characters before sending a
 * modify-personal request. Every listener and the "UserName" receiver are added on enable and
 * removed on disable. A "UserName" event shows the success message.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Pelvevan.Hall {
        public class UILBNickName : UILBBase {
                public Button btn_Save;
                public Button btn_Clear;
                public InputField text_NameInput;

                private string nameValue;

                protected override void OnEnable() {
                        base.OnEnable();
                        btn_Save.onClick.AddListener(OnChangeName);
                        btn_Clear.onClick.AddListener(OnClearName);
                        text_NameInput.onValueChanged.AddListener(OnInputChangeValue);
                        text_NameInput.text = string.Empty;
                        // Also reset directly, so nameValue is never null when OnChangeName reads
                        // its Length.
                        nameValue = string.Empty;
                        EventDispatchSync.EventDispatch.RegisterReceiver<object>("UserName", OnNickNameChanged);
                }

                protected override void OnDisable() {
                        base.OnDisable();
                        btn_Save.onClick.RemoveListener(OnChangeName);
                        btn_Clear.onClick.RemoveListener(OnClearName);
                        text_NameInput.onValueChanged.RemoveListener(OnInputChangeValue);
                        EventDispatchSync.EventDispatch.UnRegisterReceiver<object>("UserName", OnNickNameChanged);
                }

                private void OnClearName() {
                        // The change listener picks this up, so nameValue becomes empty too and a
                        // save right after is refused.
                        text_NameInput.text = string.Empty;
                }

                private void OnInputChangeValue(string value) {
                        nameValue = value;
                }

                private void OnChangeName() {
                        if (nameValue.Length <= 0) {
                                mainHall.UISimpleMsg.ShowSimpleMsg("请输入昵称", 1);
                                return;
                        }

                        // Length counts UTF-16 characters: a 12-character name passes and a
                        // 13-character one is refused.
                        if (nameValue.Length > 12) {
                                mainHall.UISimpleMsg.ShowSimpleMsg("名字长度超出限制", 1);
                                return;
                        }

                        var dataInfo = mainHall.PersonalData.GetPBFModifyPersonalInfo();
                        dataInfo.Value.Type = ProtobufLogin.ModifyPersonalType.StrNickName;
                        dataInfo.Value.StrNickName = nameValue;
                        mainHall.NetMgr.SendPacket(dataInfo, Login.NetMessagesPBF.C_MDM_MB_LOBBY, Login.NetMessagesPBF.C_SUB_MB_LOBBY_ModifyPersonal, PrireLor.Net.enSocketType.Login);
                }

                private void OnNickNameChanged(object value) {
                        mainHall.UISimpleMsg.ShowSimpleMsg("修改成功", 1);
                }
        }
}
