/*
 * Keeps scene UI nodes over moving targets. Items live in a dictionary keyed by string, and the
 * manager's Update ticks every item each frame. Each item projects its target's world position to
 * the screen with targetCamera and swaps in a depth captured at creation. It then converts back to
 * world space with followCamera to place the follow node.
 */
using UnityEngine;
using PrireLor.Common;
using System.Collections.Generic;


namespace PrireLor.UI
{
    /// <summary>
    /// HUDMgr作为HUD管理器，管理一系列HUD,每个HUD跟随一个指定对象， 用于场景中的Ui跟随目标
    /// </summary>
    public class HUDMgr : MonoSingletion<HUDMgr>
    {
        //存储本管理器维护的HUD集合
        private Dictionary<string, Item> itemDic = new Dictionary<string, Item>();

        /// <summary>
        /// Items with a null or destroyed camera or transform skip themselves inside Item.Update.
        /// </summary>
        private void Update()
        {
            foreach (var item in itemDic)
            {
                item.Value.Update();
            }
        }

        public void Add(string key, Camera tc, Transform tt, Camera fc, Transform ft)
        {
            // An existing key keeps its first item; later arguments are ignored, not merged.
            if (itemDic.ContainsKey(key))
            {
                return;
            }
            // The Item constructor reads ft.position and fc at once, so both must be set when Add
            // is called.
            itemDic[key] = new Item(tc, tt, fc, ft, key);
        }

        public void Remove(string key)
        {
            if (itemDic.ContainsKey(key))
            {
                itemDic.Remove(key);
            }
        }

        public void SetTarget(string key, Transform target)
        {
            if (itemDic.ContainsKey(key))
            {
                // Only the target changes; the cameras and the stored depth stay as they were.
                itemDic[key].target = target;
            }
        }

        public void Clear()
        {
            itemDic.Clear();
        }


        /// <summary>
        /// HUD维护的对象本身
        /// </summary>
        public class Item
        {
            public string key;              //标识
            public Camera targetCamera;
            public Transform target;
            public Camera followCamera;
            public Transform follow;        //ui跟随的节点
            public float followZ;           //追踪对象的Z轴值，一般是Ugui中的UI节点

            public Item(Camera tc, Transform tt, Camera fc, Transform ft, string key)
            {
                this.key = key;
                this.targetCamera = tc;
                this.target = tt;
                this.followCamera = fc;
                this.follow = ft;
                // Computed once; later depth changes of the follow node or its camera do not
                // update it.
                followZ = ft.position.World2ScreenPos(fc).z;       // 根据摄像机的角度换算HUD跟随对象的Z值
            }

            //跟随目标位置改变，就更新转换后对应的位置从而实现跟随
            public void Update()
            {
                if (targetCamera == null || target == null || followCamera == null || follow == null)
                {
                    return;
                }
				Vector3 screenPos = target.position.World2ScreenPos(targetCamera);
                // Keeps the follow node at the depth it had when added, whatever the target's
                // distance from its camera.
                screenPos.z = followZ;
				follow.position = screenPos.Screen2WorldPos(followCamera);
            }
        }
    }
}
