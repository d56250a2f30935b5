/*
 * Lobby screen that shows the player's chosen person, car and tail on a rotatable preview and
 * starts a match. Start builds the preview root first, wires buttons and dragging, then fills the
 * root through UpdateModel, which looks up each stored item name in the shop data. The start
 * button builds the game scene, creates the player's controller from the preview models, adds
 * randomly dressed controllers for the remaining seats, and then clears the lobby. The back button
 * restores default gravity and switches games, or quits the app in standalone mode.
 */
using Pelvevan.DataNet;
using Pelvevan.Main;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Pelvevan.BallColliderBall
{
    public class UIBallHall : PrireLor.UI.UIBase
    {
        #region ok数据
        [SerializeField]
        private Button gameStartBtn;
        [SerializeField]
        private Button backBtn;
        [SerializeField]
        private RawImage rawImage;
        [SerializeField]
        private Button skinBtn;

        /// <summary>
        /// 显示的模型
        /// </summary>
        GameObject showModelObj;
        GameObject nowPersonObj,nowCarObj,nowTailObj;
        #endregion
        public BallGameManage ballGameManage
        {
            get { return FenraTra.Instance.DataCenter.Get<GameMainBall>(BallConst.key).ballGameManage; }
        }

        void Start()
        {
            // The root must exist before UpdateModel, because every Create*Model call parents its
            // model under it.
            InitShowModelObj();
            InitButton();
            Init3DRotation();
            UpdateModel();
        }
        void Init3DRotation()
        {
            // A new EventTrigger is added to the raw image each time Start runs, routing drag
            // events to OnDrag.
            EventTrigger eventTrigger = rawImage.gameObject.AddComponent<EventTrigger>();
            EventTrigger.Entry entry = new EventTrigger.Entry();
            entry.eventID = EventTriggerType.Drag;
            entry.callback.AddListener(OnDrag);
            eventTrigger.triggers.Add(entry);
        }

        void InitShowModelObj()
        {
            // Created at the scene root rather than under the UI; the Y rotation of 150 degrees
            // and scale of 13 apply to every model placed beneath it.
            showModelObj = new GameObject("ShowModelObj");
            showModelObj.transform.localEulerAngles = new Vector3(0, 150, 0);
            showModelObj.transform.localScale = Vector3.one * 13;

        }

        /// <summary>
        /// 初始化按钮
        /// </summary>
        void InitButton()
        {
            skinBtn.onClick.AddListener(OnSkinBtn);
            gameStartBtn.onClick.AddListener(OnGameStartBtn);
            backBtn.onClick.AddListener(OnBackBtn);
        }

        void OnSkinBtn()
        {
            var uiBallSkin = ballGameManage.gameMainBall.WinMgr.CreateUIByPath(BallConst.UIBallSkin, true).GetComponent<UIBallSkin>();
            uiBallSkin.uiBallHall = this;
        }

        public void UpdateModel()
        {
            // Previous models are removed first so repeated refreshes from the skin or trial
            // popups do not stack copies under the preview root.
            if (nowPersonObj != null)
            {
                Destroy(nowPersonObj);
            }
            if (nowCarObj != null)
            {
                Destroy(nowCarObj);
            }
            if (nowTailObj != null)
            {
                Destroy(nowTailObj);
            }

            string name = ballGameManage.playerPrefsManage.GetNowObj(SkinSelectEnum.Person);
            var personInfo = ballGameManage.ballData.PersonShopInfos;
            SelectObj(name, personInfo, CreatePersonModel);

            name = ballGameManage.playerPrefsManage.GetNowObj(SkinSelectEnum.Car);
            var carInfo = ballGameManage.ballData.CarShopInfos;
            SelectObj(name, carInfo, CreateCarModel);

            name = ballGameManage.playerPrefsManage.GetNowObj(SkinSelectEnum.Tail);
            var tailInfo = ballGameManage.ballData.TailShopInfos;
            SelectObj(name, tailInfo, CreateTailModel);

        }

        /// <summary>
        /// Searches every level's items in order and builds only the first item whose sprite name
        /// equals nowName; if none matches, that slot gets no new model.
        /// </summary>
        void SelectObj(string nowName, ShopInfoLevel[] shopInfoLevels, System.Func<GameObject, GameObject> action)
        {
            foreach (var item in shopInfoLevels)
            {
                foreach (var item2 in item.shopInfos)
                {
                    if (item2.sprite.name == nowName)
                    {
                        action(item2.obj);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// 制作尾巴
        /// </summary>
        /// <param name="newModelObj"></param>
        GameObject CreateTailModel(GameObject newModelObj)
        {
            // Zero local position and rotation place the model at the root's origin so the root's
            // rotation and scale decide how it looks; unlike the car and person, the tail keeps
            // its layers.
            nowTailObj = Instantiate(newModelObj, showModelObj.transform);
            nowTailObj.transform.localPosition = Vector3.zero;
            nowTailObj.transform.localEulerAngles = Vector3.zero;
            return nowTailObj;
        }
        /// <summary>
        /// 制作汽车
        /// </summary>
        /// <param name="newModelObj"></param>
        GameObject CreateCarModel(GameObject newModelObj)
        {
            nowCarObj = Instantiate(newModelObj, showModelObj.transform);
            PrepareShadow(nowCarObj);
            nowCarObj.transform.localPosition = Vector3.zero;
            nowCarObj.transform.localEulerAngles = Vector3.zero;
            return nowCarObj;
        }
        /// <summary>
        /// 制作人物
        /// </summary>
        /// <param name="newModelObj"></param>
        GameObject CreatePersonModel(GameObject newModelObj)
        {
            nowPersonObj = Instantiate(newModelObj, showModelObj.transform);
            PrepareShadow(nowPersonObj);
            nowPersonObj.transform.localPosition = Vector3.zero;
            nowPersonObj.transform.localEulerAngles = Vector3.zero;
            return nowPersonObj;
        }

        /// <summary>
        /// The true argument includes inactive children, and the result also holds obj's own
        /// transform, so the whole hierarchy moves to the Player layer.
        /// </summary>
        void PrepareShadow(GameObject obj)
        {
            var trans = obj.GetComponentsInChildren<Transform>(true);
            int playerLayer = LayerMask.NameToLayer("Player");
            foreach (var item in trans)
            {
                item.gameObject.layer = playerLayer;
            }
        }

        /// <summary>
        /// Gravity is set from the data value negated, e.g. a stored 20 gives (0, -20, 0);
        /// OnBackBtn later resets it.
        /// </summary>
        void OnGameStartBtn()
        {
            FenraTra.Instance.DataNetMgr.Send(new ButtonClick() { ButtonID = BallConst.ButtonID_120000 });
            ballGameManage.gameMainBall.WinMgr.CreateUIByPath(BallConst.UIBallGame, true);
            ballGameManage.gameStartTime = System.DateTime.Now;
            ballGameManage.playerPrefsManage.gamesNumber += 1;
            Physics.gravity = new Vector3(0, -ballGameManage.ballData.gravity, 0);

            var obj = ballGameManage.CreateGameObj(BallConst.BallGameScenePath, null);
            var ballGameScene = obj.GetComponent<BallGameScene>();
            ballGameScene.InitChangjing();

            ballGameManage.ResetData();
            ballGameManage.isPause = true;
            int number = ballGameManage.ballData.chairsNumber;
            // The player's controller must be built before the loop, because each Create*Model
            // call in the loop overwrites nowPersonObj, nowCarObj and nowTailObj.
            CreateCtr(0, nowPersonObj, nowCarObj, nowTailObj, obj);

            var personShopInfos = ballGameManage.ballData.PersonShopInfos;
            var carShopInfos = ballGameManage.ballData.CarShopInfos;
            var tailShopInfos = ballGameManage.ballData.TailShopInfos;

            // Seats run from 1 to chairsNumber - 1, e.g. chairsNumber 4 adds controllers 1, 2 and
            // 3 beside the player's 0.
            for (int i = 1; i < number; i++)
            {
                int indexPerson = UnityEngine.Random.Range(0, personShopInfos.Length);
                int indexCar = UnityEngine.Random.Range(0, carShopInfos.Length);
                int indexTail = UnityEngine.Random.Range(0, tailShopInfos.Length);

                // The integer Random.Range excludes its maximum, so both picks are valid indexes;
                // choosing a level first and then an item gives items in smaller levels a higher
                // chance.
                int indexPerson2 = UnityEngine.Random.Range(0, personShopInfos[indexPerson].shopInfos.Count);
                int indexCar2 = UnityEngine.Random.Range(0, carShopInfos[indexCar].shopInfos.Count);
                int indexTail2 = UnityEngine.Random.Range(0, tailShopInfos[indexTail].shopInfos.Count);

                // These models are built under the preview root only to serve as templates; Clear
                // destroys them together with the root.
                var person = CreatePersonModel(personShopInfos[indexPerson].shopInfos[indexPerson2].obj);
                var car = CreateCarModel(carShopInfos[indexCar].shopInfos[indexCar2].obj);
                var tail = CreateTailModel(tailShopInfos[indexTail].shopInfos[indexTail2].obj);
                CreateCtr(i, person, car, tail, obj);
            }
            // The counter rises after setup, which the trial popup uses as the base for its trial
            // counts.
            ballGameManage.playerPrefsManage.GameStartNum += 1;
            // Clear closes the lobby and destroys the preview root together with its children.
            Clear();
        }


        /// <summary>
        /// Builds one controller prefab inside the game scene, copies person and car under it and
        /// the tail under the car's BallCar.tailPos, then hands the seat id to BallInput.
        /// </summary>
        void CreateCtr(int id, GameObject person, GameObject car, GameObject tail, GameObject gameSceneObj)
        {
            GameObject newCar = ballGameManage.CreateGameObj(BallConst.BallCtr, gameSceneObj);

            GameObject newPerson = Instantiate(person, newCar.transform);
            // Copies are forced active and reset to zero local position and rotation so they line
            // up with their new parent whatever the template's state.
            newPerson.SetActive(true);
            newPerson.transform.localEulerAngles = Vector3.zero;
            newPerson.transform.localPosition = Vector3.zero;

            GameObject newCarObj = Instantiate(car, newCar.transform);
            newCarObj.SetActive(true);
            newCarObj.transform.localEulerAngles = Vector3.zero;
            newCarObj.transform.localPosition = Vector3.zero;

            GameObject newTailObj = Instantiate(tail, newCarObj.GetComponent<BallCar>().tailPos);
            newTailObj.SetActive(true);
            newTailObj.transform.localEulerAngles = Vector3.zero;
            newTailObj.transform.localPosition = Vector3.zero;

            BallInput ballInput = newCar.GetComponent<BallInput>();
            ballInput.InitInput(id);
        }

        void OnDrag(BaseEventData baseEvent)
        {
            // Turns the preview by the horizontal mouse movement times -5 degrees, e.g. a Mouse X
            // of 2 rotates it by -10 degrees around up.
            showModelObj.transform.Rotate(Vector3.up * Input.GetAxis("Mouse X") * -5f);
        }

        void OnBackBtn()
        {
            // In standalone mode the app quits at once, skipping the gravity reset and cleanup
            // below.
            if (FenraTra.Instance.JustSmallGame)
            {
                Application.Quit();
                return;
            }
            Physics.gravity = new Vector3(0, -9.8f, 0);
            Clear();
            FenraTra.Instance.GameCenter.SwitchGame("Hall");
        }

        /// <summary>
        /// 清理
        /// </summary>
        void Clear()
        {
            // Closing the UI does not remove the preview root, which lives outside it, so the root
            // is destroyed here along with all models under it.
            Close();
            Destroy(showModelObj);
        }

    }

}
