/*
 * Lets the player pick a province and then one of its cities from config tables, and sends the
 * chosen name as a personal-info change. Awake builds CityDic, which maps each province code to
 * its cities. OnEnable hooks the pool callbacks and the StrCity receiver, then lists the
 * provinces. Clicking a province that has cities rebuilds the pooled list with those cities.
 * Clicking a city, or a province with no cities, marks that row and stores its name in cityStr,
 * which the confirm button sends. The close button steps back from the city list to the province
 * list and closes the panel only from the province list.
 */
using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using UnityEngine.UI;
using PrireLor.Common;
using PrireLor.UI;

namespace Pelvevan.Hall
{
    public class UILBCity : UILBBase
    {

        /// <summary>
        /// Template row that is cloned for every entry. Clones go under its parent, and child index
        /// 2 of each clone is used as the selection marker.
        /// </summary>
        public GameObject preCityItem;
        [Serializable]
        public class CityItem
        {
            public int code;
            public Text tex_Name;
            public Button btn_Sure;
            public GameObject img_Sure;
            public Action<int, string, GameObject> onSureClick;
            public List<CityItem> childCityItems = new List<CityItem>();
            public CityItem(int codeIndex, Text tex_Name, string name, Button btn_Sure, GameObject gameObject)
            {
                this.tex_Name = tex_Name;
                this.btn_Sure = btn_Sure;
                this.code = codeIndex;
                this.tex_Name.text = name;
                this.img_Sure = gameObject;
                // Pooled rows are reused, so without clearing the old listeners a recycled row
                // would also fire the callback of the entry it showed before.
                this.btn_Sure.onClick.RemoveAllListeners();
                this.btn_Sure.onClick.AddListener(OnSureBtnClick);
            }
            private void OnSureBtnClick()
            {
                if (onSureClick != null)
                {
                    onSureClick(code, tex_Name.text, img_Sure);
                }
            }

            ~CityItem()
            {
                tex_Name = null;
                btn_Sure = null;
                onSureClick = null;
            }
        }

        [Serializable]
        public class ProvincesData : IToConfig
        {
            public List<ProvincesCFG> provincesCFGs = new List<ProvincesCFG>();

            public void ToConfig(JsonData jsonData)
            {
                ConfigTool.Safe2Value<ProvincesCFG>(jsonData, null, ref provincesCFGs);
            }
        }
        [Serializable]
        public class CityData : IToConfig
        {
            public List<CityCFG> citysCFGs = new List<CityCFG>();

            public void ToConfig(JsonData jsonData)
            {
                ConfigTool.Safe2Value<CityCFG>(jsonData, null, ref citysCFGs);
            }
        }
        //选中的省份城市code ，key值是省份的code   value是当前省份的城市列表
        public Dictionary<int, List<CityCFG>> CityDic = new Dictionary<int, List<CityCFG>>();
        [Serializable]
        public class ProvincesCFG : IToConfig
        {
            public string code;
            public string name;
            public virtual void ToConfig(JsonData jsonData)
            {
                ConfigTool.Safe2Value(jsonData, "code", ref this.code);
                ConfigTool.Safe2Value(jsonData, "name", ref this.name);
            }
        }
        [Serializable]
        public class CityCFG : ProvincesCFG
        {
            public string provinceCode;
            public override void ToConfig(JsonData jsonData)
            {
                base.ToConfig(jsonData);
                ConfigTool.Safe2Value(jsonData, "provinceCode", ref this.provinceCode);
            }
        }
        /// <summary>
        /// Its callbacks are attached only while the panel is enabled: IfSpawnObj lets inactive
        /// objects be reused, and OnSpawn builds new clones.
        /// </summary>
        public ObjectPoolFactroy<GameObject> cityItemPool = new ObjectPoolFactroy<GameObject>();

        public Button btn_Sure;


        protected override void Awake()
        {
            // The base Awake runs first because it sets mainHall, which InitDic needs for its
            // ConfigManager.
            base.Awake();
            InitDic();
            btn_Sure.onClick.AddListener(SendData);
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            // The handlers are added here and removed in OnDisable so they don't stack on
            // re-enable. They must be attached before OnProvincesItemSpawn spawns rows.
            cityItemPool.OnIfSpawn += IfSpawnObj;
            cityItemPool.OnSpawning += OnSpawn;
            cityItemPool.OnCycleSpawning += OnCycleSpawn;
            cityItemPool.OnRemoveing += OnRemove;
            cityItemPool.OnClearAll += OnClearAll;
            EventDispatchSync.EventDispatch.RegisterReceiver<System.Object>("StrCity", OnCityChangeSuccess);
            OnProvincesItemSpawn();
        }
        protected override void OnDisable()
        {
            base.OnDisable();
            cityItemPool.OnIfSpawn -= IfSpawnObj;
            cityItemPool.OnSpawning -= OnSpawn;
            cityItemPool.OnCycleSpawning -= OnCycleSpawn;
            cityItemPool.OnRemoveing -= OnRemove;
            cityItemPool.OnClearAll -= OnClearAll;
            EventDispatchSync.EventDispatch.UnRegisterReceiver<System.Object>("StrCity", OnCityChangeSuccess);
        }

        protected override void OnCloseBtnClick()
        {
            //如果是选省的界面，就关闭，如果不是，就回到省的界面
            if (uiChildDepth != 0)
                OnProvincesItemSpawn();
            else
            {
                base.OnCloseBtnClick();
            }
        }
        //修改城市
        public void SendData()
        {
            // The city is sent as a StrCity modification; cityStr is null until a city or a
            // city-less province has been picked, and nothing is sent before then.
            if (cityStr == null)
            {
                return;
            }
            // The packet comes from the personal data, and only its type and StrCity value are set
            // here.
            var packet = mainHall.PersonalData.GetPBFModifyPersonalInfo();
            packet.Value.Type = ProtobufLogin.ModifyPersonalType.StrCity;
            packet.Value.StrCity = cityStr;
            mainHall.NetMgr.SendPacket(packet, Login.NetMessagesPBF.C_MDM_MB_LOBBY, Login.NetMessagesPBF.C_SUB_MB_LOBBY_ModifyPersonal, PrireLor.Net.enSocketType.Login);
        }
        //初始化省份和城市数据
        void InitDic()
        {
            // Example: a province with code "11" gives key 11, and a city whose provinceCode is
            // "11" is appended to that list. Cities whose province key is absent are dropped.
            // Contains compares references, so the same config object is not added twice. With no
            // province data nothing is built; with no city data every province keeps an empty
            // list.
            provincesData = mainHall.ConfigManager.Get<ProvincesData>("ProvincesConfig");
            cityData = mainHall.ConfigManager.Get<CityData>("CityConfig");
            if (provincesData == null)
                return;
            for (int i = 0; i < provincesData.provincesCFGs.Count; i++)
            {
                int code = int.Parse(provincesData.provincesCFGs[i].code);
                if (!CityDic.ContainsKey(code))
                {
                    //如果不存在当前省级编号
                    CityDic.Add(code, new List<CityCFG>());
                }
            }
            if (cityData == null)
                return;
            for (int i = 0; i < cityData.citysCFGs.Count; i++)
            {
                int provinceCode = int.Parse(cityData.citysCFGs[i].provinceCode);

                if (CityDic.ContainsKey(provinceCode))
                {
                    //判断表里是否存在这个数据存在就填充这个属性
                    if(!CityDic[provinceCode].Contains(cityData.citysCFGs[i]))
                        CityDic[provinceCode].Add(cityData.citysCFGs[i]);
                }
            }
        }

        public ProvincesData provincesData;
        public CityData cityData;
        /// <summary>
        /// 0 while provinces are listed, 1 while a province's cities are listed.
        /// </summary>
        int uiChildDepth;
        /// <summary>
        /// Holds the display name rather than a code. It is not reset when the panel is disabled,
        /// so an earlier choice stays sendable.
        /// </summary>
        string cityStr;
        void OnProvincesItemSpawn()
        {

            uiChildDepth = 0;
            // The pool is cleared before each rebuild, as in OnCityItemSpawn.
            cityItemPool.ClearPools();
            for (int i = 0; i < provincesData.provincesCFGs.Count; i++)
            {
                int code = int.Parse(provincesData.provincesCFGs[i].code);
                GameObject provincesObject = cityItemPool.SpawnObject();
                // GetComponentInChildren takes the first Text and the first Button under the row.
                Text name = provincesObject.GetComponentInChildren<Text>();
                Button sure = provincesObject.GetComponentInChildren<Button>();
                // The row prefab must have at least three children; the third is the selection
                // marker.
                GameObject img = provincesObject.transform.GetChild(2).gameObject;
                CityItem _item = new CityItem(code, name, provincesData.provincesCFGs[i].name, sure, img);
                _item.onSureClick = OnProvincesBtnClick;

                // A province with no cities gets an empty list, so OnProvincesBtnClick treats it
                // as a final choice.
                if (!CityDic.ContainsKey(code))
                {
                    //如果不存在当前省级编号
                    CityDic.Add(code, new List<CityCFG>());
                }
            } 
        }

        /// <summary>
        /// A province with cities opens its city list; one with an empty list is selected directly,
        /// as a city would be. An unknown code does nothing.
        /// </summary>
        void OnProvincesBtnClick(int code, string name, GameObject img)
        {
            //如果是查看之前就填充过这个这个省份的城市，就直接填充
            if (CityDic.ContainsKey(code))
            {
                if (CityDic[code].Count != 0)
                {
                    OnCityItemSpawn(code);
                }
                else
                {
                    OnCityBtnClick(code, name, img);
                }
            }
        }
        //点击某个城市


        void OnCityBtnClick(int code, string name, GameObject img)
        {
            //点击保存城市名称
            cityStr = name;
            //将所有的城市
            List<GameObject> objs = cityItemPool.GetPool();
            for (int i = 0; i < objs.Count; i++)
            {
                objs[i].transform.GetChild(2).gameObject.SetActive(false);
            }
            objs = null;
            //然后打开这个城市
            img.SetActive(true);

        }
        /// 生成城市按钮
        /// <param name="provincesCode">当前省份的code</param>
        void OnCityItemSpawn(int provincesCode)
        {
            // The depth is set before rebuilding so the close button returns to the province list.
            uiChildDepth = 1;
            //通过省份的code找到这个省下级的数据
            cityItemPool.ClearPools();
            //下面来遍历省级名称
            if (CityDic.ContainsKey(provincesCode))
            {
                for (int i = 0; i < CityDic[provincesCode].Count; i++)
                {
                    int code = int.Parse(CityDic[provincesCode][i].code);
                    GameObject provincesObject = cityItemPool.SpawnObject();
                    Text name = provincesObject.GetComponentInChildren<Text>();
                    Button sure = provincesObject.GetComponentInChildren<Button>();
                    GameObject img = provincesObject.transform.GetChild(2).gameObject;
                    CityItem _item = new CityItem(code, name, CityDic[provincesCode][i].name, sure, img);
                    _item.onSureClick = OnCityBtnClick;
                }
            }
        }

        /// <summary>
        /// Runs on the StrCity event while the panel is enabled, and shows a short success message.
        /// </summary>
        void OnCityChangeSuccess(System.Object obj)
        {
            mainHall.UISimpleMsg.ShowSimpleMsg("修改成功", 1);
        }

        private void OnClearAll(List<GameObject> obj)
        {
            // Pooled objects are destroyed at once rather than at the end of the frame.
            for (int i = 0; i < obj.Count; i++)
            {
                UnityEngine.Object.DestroyImmediate(obj[i]);
            }
        }

        private void OnRemove(GameObject obj)
        {
            obj.SetActive(false);
        }

        /// <summary>
        /// Reactivates a reused row and resets its scale and local position, as OnSpawn does for a
        /// new one.
        /// </summary>
        private void OnCycleSpawn(GameObject obj)
        {
            obj.SetActive(true);
            obj.transform.localScale = Vector3.one;
            obj.transform.localPosition = Vector3.zero;
        }
        private GameObject OnSpawn()
        {
            // The template itself is never handed out; each new row is a clone placed beside it
            // under the same parent.
            GameObject go = GameObject.Instantiate(preCityItem);
            go.SetActive(true);
            go.transform.parent = preCityItem.transform.parent;
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;

            return go;
        }

        /// <summary>
        /// Only inactive objects count as free; OnRemove deactivates rows, which makes them
        /// reusable.
        /// </summary>
        private bool IfSpawnObj(GameObject arg)
        {
            return !arg.activeSelf;
        }
    }
}
