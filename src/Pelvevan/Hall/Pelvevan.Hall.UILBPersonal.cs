/*
 * Shows the player's stored profile: nickname, ID number, city, birthday, gender, game ID and head
 * image. ResetData copies every field from PersonalData and starts a head image load; the shared
 * HeadTool later calls OnHeadFinished with the sprite. ResetData runs once on enable, and again
 * whenever any of five profile events fires while the panel is enabled.
 */
using Pelvevan.Core;
using Pelvevan.Main;
using UnityEngine;
using UnityEngine.UI;

namespace Pelvevan.Hall {
        public class UILBPersonal : UILBBase {
                public Text tex_NickName;
                public Text tex_IDCard;
                public Text tex_City;
                public Text tex_Birthday;
                public Text tex_Gender;
                public Text tex_PelvevanID;
                public Image headImage;

                private string headUrl;

                protected override void OnEnable() {
                        base.OnEnable();

                        // Subscribed before ResetData starts the first load, so that load's
                        // callback is not missed. The handler ignores the path, so any load
                        // finishing on the shared HeadTool, including one started by the lobby,
                        // sets this image.
                        FenraTra.Instance.HeadTool.OnFinsh += OnHeadFinished;
                        ResetData(0);
                        EventDispatchSync.EventDispatch.RegisterReceiver<object>("UserName", ResetData);
                        EventDispatchSync.EventDispatch.RegisterReceiver<object>("StrPassPortID", ResetData);
                        EventDispatchSync.EventDispatch.RegisterReceiver<object>("StrCity", ResetData);
                        EventDispatchSync.EventDispatch.RegisterReceiver<object>("StrBirthday", ResetData);
                        EventDispatchSync.EventDispatch.RegisterReceiver<object>("DwGender", ResetData);
                }

                protected override void OnDisable() {
                        base.OnDisable();

                        FenraTra.Instance.HeadTool.OnFinsh -= OnHeadFinished;
                        EventDispatchSync.EventDispatch.UnRegisterReceiver<object>("UserName", ResetData);
                        EventDispatchSync.EventDispatch.UnRegisterReceiver<object>("StrPassPortID", ResetData);
                        EventDispatchSync.EventDispatch.UnRegisterReceiver<object>("StrCity", ResetData);
                        EventDispatchSync.EventDispatch.UnRegisterReceiver<object>("StrBirthday", ResetData);
                        EventDispatchSync.EventDispatch.UnRegisterReceiver<object>("DwGender", ResetData);
                }

                private void OnHeadFinished(string path, Sprite sprite) {
                        headImage.sprite = sprite;
                }

                private void Instance_OnPersonalDataChanged() {
                        ResetData(0);
                }

                /// <summary>
                /// The argument is ignored and all fields are re-read, so one handler serves all
                /// five events. Each call also starts a new head load.
                /// </summary>
                private void ResetData(object data) {
                        tex_NickName.text = mainHall.PersonalData.NickName;
                        tex_IDCard.text = mainHall.PersonalData.IDCard;
                        tex_City.text = mainHall.PersonalData.City;
                        tex_Birthday.text = mainHall.PersonalData.BirthDay;
                        // Any nonzero value shows male and 0 shows female, matching UILBSex, which
                        // sends 1 for the boy button and 0 for the girl button.
                        tex_Gender.text = mainHall.PersonalData.Gender != 0 ? "男" : "女";
                        tex_PelvevanID.text = mainHall.PersonalData.GameID.ToString();
                        headUrl = mainHall.PersonalData.HeadUrl;
                        FenraTra.Instance.HeadTool.Load(headUrl);
                }
        }
}
