/*
 * Builds and drives the lobby screen from three serialized parts. PersonalItem shows the user's
 * profile, GameItem creates a button for each configured game and files it under tabs, and
 * MainItem turns toggle selections into tab switches and an index event. UILobby builds the game
 * list once in Start. On every enable it subscribes to the head image loader, the toggle events
 * and the "UserName" event, and it undoes all of that on disable. The profile text is only filled
 * when the head image finishes loading.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using Pelvevan.Main;
using UnityEngine;
using UnityEngine.UI;

namespace Pelvevan.Hall {
        [Serializable]
        public class PersonalItem {
                public Text tex_NickName;
                public Text tex_Level;
                public Text tex_Coin;
                public Image img_head;
                public Text tex_PelvevanID;

                public void Init(string nickName, string level, string coin, Sprite sprite, string pelvevanID) {
                        // Each null check returns early, so a missing field also skips every field
                        // after it; img_head and tex_PelvevanID are assumed present once tex_Coin
                        // is.
                        if (tex_NickName == null) return;
                        tex_NickName.text = nickName;

                        if (tex_Level == null) return;
                        // The level gets a "级" suffix, so "5" shows as "5级".
                        tex_Level.text = level + "级";

                        if (tex_Coin == null) return;
                        tex_Coin.text = coin;

                        img_head.sprite = sprite;

                        tex_PelvevanID.text = pelvevanID;
                }
        }

        [Serializable]
        public class GameItem {
                public GameObject preObj;
                public RectTransform content;
                public MainItem gameTabItem;

                /// <summary>
                /// Clones the template preObj once for each entry in the hall settings, under the
                /// template's own parent, and sets each clone's folder, sprite and name. A game can
                /// land in several tabs: a hot portrait game is added under both "HotGame" and
                /// "VGame". An orientation other than portrait or landscape adds no orientation
                /// tab.
                /// </summary>
                public void Load(GameMainHall gameMainHall) {
                        List<GameItemSetting> settings = gameMainHall.HallSettingData.gameItemSettings;

                        for (int i = 0; i < settings.Count; i++) {
                                var gameObj = GameObject.Instantiate(preObj, preObj.transform.parent);
                                // The clone copies whatever transform and active state the
                                // template has, so both are reset here.
                                gameObj.transform.localScale = Vector3.one;
                                gameObj.transform.localPosition = Vector3.zero;
                                gameObj.transform.localRotation = Quaternion.identity;
                                gameObj.SetActive(true);
                                var joinGameBtn = gameObj.GetComponentInChildren<UIJoinGameButton>();
                                joinGameBtn.folderName = settings[i].folderName;
                                joinGameBtn.image.sprite = gameMainHall.XassetLoad<Sprite>(settings[i].spritePath);
                                joinGameBtn.tex_GameName.text = settings[i].gameName;
                                if (settings[i].isHotGame) {
                                        gameTabItem.mainTab.AddUIStepIndexObject("HotGame", gameObj);
                                }

                                switch (settings[i].screenOrientation) {
                                        case Core.GameSetting.ScreenOrientationEx.Portrait: {
                                                gameTabItem.mainTab.AddUIStepIndexObject("VGame", gameObj);
                                                break;
                                        }
                                        case Core.GameSetting.ScreenOrientationEx.Landscape: {
                                                gameTabItem.mainTab.AddUIStepIndexObject("HGame", gameObj);
                                                break;
                                        }
                                }

                                gameObj = null;
                                joinGameBtn = null;
                        }

                        settings = null;
                }

                public void OnEnable() {
                        gameTabItem.OnEnable();
                }

                public void OnDisable() {
                        gameTabItem.OnDisable();
                }
        }

        [Serializable]
        public class MainItem {
                public UITabItem mainTab;
                public UIToggleEX[] toggleEX;
                public event System.Action<int> OnToggleIndexChangedEvent;

                public void OnEnable() {
                        for (int i = 0; i < toggleEX.Length; i++) {
                                // A copy for each iteration is needed because a C# for loop shares
                                // one i across iterations; capturing i directly would give every
                                // listener the value toggleEX.Length.
                                int index = i;
                                // Only a toggle turning on raises its index, so a toggle that
                                // turns off reports nothing.
                                toggleEX[i].onValueChanged.AddListener((x) => { if (x) OnToggleIndexChanged(index); });
                        }
                }

                public void OnDisable() {
                        for (int i = 0; i < toggleEX.Length; i++) {
                                // RemoveAllListeners clears every runtime listener on each toggle,
                                // including any added outside this class.
                                toggleEX[i].onValueChanged.RemoveAllListeners();
                        }
                }

                private void OnToggleIndexChanged(int index) {
                        // The tab switches first, then subscribers receive the index.
                        mainTab.UpdateUIStepIndex(index);
                        if (OnToggleIndexChangedEvent == null) return;
                        OnToggleIndexChangedEvent(index);
                }
        }

        public class UILobby : UILBBase {
                [Header("全局Tab")]
                public MainItem mainItem;
                [Header("用户信息")]
                public PersonalItem personalItem;
                [Header("游戏")]
                public GameItem gameItem;

                private void Start() {
                        // Runs once per component, unlike InitAllItem, so the game buttons are not
                        // created again when the lobby is re-enabled.
                        gameItem.Load(mainHall);
                }

                protected override void OnEnable() {
                        base.OnEnable();
                        InitAllItem();
                }

                protected override void OnDisable() {
                        base.OnDisable();
                        ClearAllItem();
                }

                public void InitAllItem() {
                        // Subscribed before Load so the callback is not missed; OnLoadHeadFinsh is
                        // where the whole PersonalItem gets filled.
                        FenraTra.Instance.HeadTool.OnFinsh += OnLoadHeadFinsh;
                        FenraTra.Instance.HeadTool.Load(mainHall.PersonalData.HeadUrl);

                        gameItem.OnEnable();
                        mainItem.OnEnable();
                        mainItem.OnToggleIndexChangedEvent += MainItem_OnToggleIndexChangedEvent;
                        gameItem.gameTabItem.OnToggleIndexChangedEvent += GameTabItem_OnToggleIndexChangedEvent;
                        EventDispatchSync.EventDispatch.RegisterReceiver<object>("UserName", OnUpdataNickName);
                }

                public void ClearAllItem() {
                        // The guard covers OnDisable during teardown, when FenraTra may already be
                        // destroyed.
                        if (FenraTra.Instance) {
                                FenraTra.Instance.HeadTool.OnFinsh -= OnLoadHeadFinsh;
                        }

                        mainItem.OnToggleIndexChangedEvent -= MainItem_OnToggleIndexChangedEvent;
                        gameItem.gameTabItem.OnToggleIndexChangedEvent -= GameTabItem_OnToggleIndexChangedEvent;
                        gameItem.OnDisable();
                        mainItem.OnDisable();
                        EventDispatchSync.EventDispatch.UnRegisterReceiver<object>("UserName", OnUpdataNickName);
                }

                /// <summary>
                /// Snaps the game list to the top instantly, with duration 0, on any game tab
                /// change.
                /// </summary>
                private void GameTabItem_OnToggleIndexChangedEvent(int obj) {
                        gameItem.content.DOAnchorPosY(0, 0, false);
                }

                /// <summary>
                /// Selecting main tab 0 turns on the game tab toggle at index 2, so that array
                /// needs at least three toggles. If that toggle was off, its listener updates the
                /// game tab and raises its event, which snaps the list again.
                /// </summary>
                private void MainItem_OnToggleIndexChangedEvent(int index) {
                        if (index.Equals(0)) {
                                gameItem.gameTabItem.toggleEX[2].isOn = true;
                                gameItem.content.DOAnchorPosY(0, 0, false);
                        }
                }

                private void OnUpdataHeadUrl(string obj) {
                        FenraTra.Instance.HeadTool.Load(mainHall.PersonalData.HeadUrl);
                }

                private void OnUpdataUserID(string obj) {
                        personalItem.tex_PelvevanID.text = obj;
                }

                private void OnUpdataScore(string obj) {
                        personalItem.tex_Coin.text = obj;
                }

                /// <summary>
                /// Sets the nickname straight from the "UserName" event payload, without waiting
                /// for a head load.
                /// </summary>
                void OnUpdataNickName(object obj) {
                        personalItem.tex_NickName.text = obj.ToString();
                }

                /// <summary>
                /// The level text is filled from UserEPScore and the coin text from Score. The load
                /// path is ignored, so any load finishing on the shared HeadTool refreshes this
                /// profile.
                /// </summary>
                private void OnLoadHeadFinsh(string path, Sprite sprite) {
                        personalItem.Init(mainHall.PersonalData.NickName, mainHall.PersonalData.UserEPScore.ToString(), mainHall.PersonalData.Score.ToString(), sprite, mainHall.PersonalData.GameID.ToString());
                }


        }
}
