/*
 * Owns every ad object it creates and drives those objects each frame. Creat builds the
 * Mintegral-backed manager and runs OnInit. Each Creat* method asks the subclass factory for an
 * item, loads it and registers it, and it returns null if the factory does. OnUpdate ticks the
 * registered items and drops any item flagged by Unload, calling OnUnLoad first. Teardown
 * therefore happens on the next update, not when Unload is called.
 */
using System.Collections.Generic;

namespace PrireLor.AD
{
    public abstract class ADMgr
    {
        /// <summary>
        /// This list holds only non-null, loaded items, and only OnUpdate removes them.
        /// </summary>
        private List<ADBase> adItems;
        
        protected abstract ADRewardedVideo OnCreatRewardedVideo();
        protected abstract ADInterstitialVideo OnCreatInterstitialVideo();
        protected abstract ADInterstitial OnCreatInterstitial();
        protected abstract ADAppWall OnCreatAppWall();
        protected abstract ADNative OnCreatNative();


        /// <summary>
        /// 创建
        /// </summary>
        /// <returns></returns>
        public static ADMgr Creat()
        {
            // OnInit must run before any other call because adItems stays null until it does. An
            // override of OnInit that skips the base call leaves the list null.
            ADMgr newInstance = new ADMgr_Mintegral();
            newInstance.OnInit();
            return newInstance;
        }
        
        /// <summary>
        /// 初始化
        /// </summary>
        protected virtual void OnInit()
        {
            adItems = new List<ADBase>();
        }
        
        /// <summary>
        ///  更新
        /// </summary>
        public void OnUpdate()
        {
            for (int i = 0; i < adItems.Count; i++)
            {
                var item = adItems[i];
                if (item.__clear) //释放
                {
                    item.OnUnLoad();
                    // Stepping i back keeps the next item from being skipped. For example,
                    // removing index 1 of three items shifts the third item to index 1, which the
                    // loop visits next.
                    adItems.RemoveAt(i);
                    i--;
                    continue;
                }
                // Count is read on each pass, so an item added during this loop is ticked in the
                // same pass.
                item.OnUpdate();
            }
        }

        /// <summary>
        /// 创建激励广告
        /// </summary>
        /// <returns></returns>
        public ADRewardedVideo CreatRewardedVideo()
        {
            ADRewardedVideo item = OnCreatRewardedVideo();
            if (item != null)
            {
                // OnLoad runs before the item joins the update list. A null from the factory is
                // returned as it is and is never registered.
                item.OnLoad();
                adItems.Add(item);
            }
            return item;
        }

        /// <summary>
        /// 创建插全屏视频
        /// </summary>
        /// <returns></returns>
        public ADInterstitialVideo CreatInterstitialVideo()
        {
            ADInterstitialVideo item = OnCreatInterstitialVideo();
            if (item != null)
            {
                item.OnLoad();
                adItems.Add(item);
            }
            return item;
        }

        /// <summary>
        /// 创建插屏
        /// </summary>
        /// <returns></returns>
        public ADInterstitial CreatInterstitial()
        {
            ADInterstitial item = OnCreatInterstitial();
            if (item != null)
            {
                item.OnLoad();
                adItems.Add(item);
            }
            return item;
        }

        /// <summary>
        /// 创建推荐墙
        /// </summary>
        /// <returns></returns>
        public ADAppWall CreatAppWall()
        {
            ADAppWall item = OnCreatAppWall();
            if (item != null)
            {
                item.OnLoad();
                adItems.Add(item);
            }
            return item;
        }
        
        /// <summary>
        /// 创建原生
        /// </summary>
        /// <returns></returns>
        public ADNative CreatNative()
        {
            ADNative item = OnCreatNative();
            if (item != null)
            {
                item.OnLoad();
                adItems.Add(item);
            }
            return item;
        }
    }

}
