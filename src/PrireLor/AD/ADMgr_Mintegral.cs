using System.Collections.Generic;
using UnityEngine;

namespace PrireLor.AD
{
    public class ADMgr_Mintegral : ADMgr
    {
        public const string ConfigPath = "MintegralConfig";
        public MintegralConfig m_config;

        protected override void OnInit()
        {
            base.OnInit();
            string configPath = ConfigPath;
#if UNITY_ANDROID
            configPath = ConfigPath + "_Android";
#elif UNITY_IPHONE
            configPath = ConfigPath + "_IOS";
#endif
            m_config = Resources.Load<MintegralConfig>(configPath);
            if (m_config == null)
                return;

            Mintegral.initMTGSDK(m_config.AppID, m_config.AppKey);
            InitAllAds();
        }

        void InitAllAds()
        {
            List<MintegralConfig.RewardedVideo> rewardedVideo = m_config.RewardedVideoInfo;

            if (rewardedVideo != null && rewardedVideo.Count > 0)
            {
                string[] a_rewardedVideo = new string[rewardedVideo.Count];
                for (int i = 0; i < rewardedVideo.Count; i++)
                {
                    a_rewardedVideo[i] = rewardedVideo[i].adUnitId;
                }
                Mintegral.loadRewardedVideoPluginsForAdUnits(a_rewardedVideo);
            }

            List<MintegralConfig.ADStruct> interstitialVideo = m_config.InterstitialVideoInfo;
            if (interstitialVideo != null && interstitialVideo.Count > 0)
            {
                MTGInterstitialVideoInfo[] a_interstitialVideo = new MTGInterstitialVideoInfo[interstitialVideo.Count];
                for (int i = 0; i < interstitialVideo.Count; i++)
                {
                    MTGInterstitialVideoInfo info = new MTGInterstitialVideoInfo();
                    info.adUnitId = interstitialVideo[i].adUnitId;
                    a_interstitialVideo[i] = info;
                }
                Mintegral.loadInterstitialVideoPluginsForAdUnits(a_interstitialVideo);
            }

            List<MintegralConfig.ADStruct> interstitial = m_config.InterstitialInfo;
            if (interstitial != null && interstitial.Count > 0)
            {
                MTGInterstitialInfo[] a_interstitial = new MTGInterstitialInfo[interstitial.Count];
                for (int i = 0; i < interstitial.Count; i++)
                {
                    MTGInterstitialInfo info = new MTGInterstitialInfo();
                    info.adUnitId = interstitial[i].adUnitId;
                    info.adCategory = MTGAdCategory.MTGAD_CATEGORY_ALL;
                    a_interstitial[i] = info;
                }
                Mintegral.loadInterstitialPluginsForAdUnits(a_interstitial);
            }

            List<MintegralConfig.ADStruct> appWall = m_config.AppWallInfo;
            if (appWall != null && appWall.Count > 0)
            {
                string[] a_appWall = new string[appWall.Count];
                for (int i = 0; i < appWall.Count; i++)
                {
                    a_appWall[i] = appWall[i].adUnitId;
                }
                Mintegral.loadAppWallPluginsForAdUnits(a_appWall);
            }

            List<MintegralConfig.Native> native = m_config.NativeInfo;
            if (native != null && native.Count > 0)
            {
                MTGNativeInfo[] a_native = new MTGNativeInfo[native.Count];
                for (int i = 0; i < native.Count; i++)
                {
                    MTGNativeInfo nativeInfo = new MTGNativeInfo();
                    nativeInfo.adUnitId = native[i].adUnitId;
                    nativeInfo.fb_placement_id = native[i].fbId;
                    nativeInfo.autoCacheImage = false;
                    nativeInfo.adCategory = MTGAdCategory.MTGAD_CATEGORY_ALL;
                    MTGTemplate[] template = new MTGTemplate[1];
                    template[0] = new MTGTemplate() { templateType = MTGAdTemplateType.MTGAD_TEMPLATE_BIG_IMAGE, adsNum = 3 };
                    nativeInfo.supportedTemplate = template;
                    a_native[i] = nativeInfo;
                }

                Mintegral.loadNativePluginsForAdUnits(a_native);
            }
        }

        protected override ADRewardedVideo OnCreatRewardedVideo()
        {
            if (m_config == null || m_config.RewardedVideoInfo == null || m_config.RewardedVideoInfo.Count == 0)
                return null;
            MintegralConfig.RewardedVideo entry = m_config.RewardedVideoInfo.Find(a => { return !a.used; });
            if (entry == null)
                return null;
            entry.used = true;
            ADRewardedVideo_Mintegral rewardedVideo = new ADRewardedVideo_Mintegral();
            rewardedVideo.mgr = this;
            rewardedVideo.adUnitId = entry.adUnitId;
            rewardedVideo.rewardId = entry.awardId;
            rewardedVideo.userId = CommonTool.GetMachineID();
            return rewardedVideo;
        }

        protected override ADInterstitialVideo OnCreatInterstitialVideo()
        {
            if (m_config == null || m_config.InterstitialVideoInfo == null || m_config.InterstitialVideoInfo.Count == 0)
                return null;
            MintegralConfig.ADStruct entry = m_config.InterstitialVideoInfo.Find(a => { return !a.used; });
            if (entry == null)
                return null;
            entry.used = true;
            ADInterstitialVideo_Mintegral interstitialVideo = new ADInterstitialVideo_Mintegral();
            interstitialVideo.mgr = this;
            interstitialVideo.adUnitId = entry.adUnitId;

            return interstitialVideo;
        }

        protected override ADInterstitial OnCreatInterstitial()
        {
            if (m_config == null || m_config.InterstitialInfo == null || m_config.InterstitialInfo.Count == 0)
                return null;
            MintegralConfig.ADStruct entry = m_config.InterstitialInfo.Find(a => { return !a.used; });
            if (entry == null)
                return null;
            entry.used = true;
            ADInterstitial_Mintegral interstitial = new ADInterstitial_Mintegral();
            interstitial.mgr = this;
            interstitial.adUnitId = entry.adUnitId;

            return interstitial;
        }

        protected override ADAppWall OnCreatAppWall()
        {
            if (m_config == null || m_config.AppWallInfo == null || m_config.AppWallInfo.Count == 0)
                return null;
            MintegralConfig.ADStruct entry = m_config.AppWallInfo.Find(a => { return !a.used; });
            if (entry == null)
                return null;
            entry.used = true;
            ADAppWall_Mintegral appWall = new ADAppWall_Mintegral();
            appWall.mgr = this;
            appWall.adUnitId = entry.adUnitId;

            return appWall;
        }

        protected override ADNative OnCreatNative()
        {
            if (m_config == null || m_config.NativeInfo == null || m_config.NativeInfo.Count == 0)
                return null;
            MintegralConfig.Native entry = m_config.NativeInfo.Find(a => { return !a.used; });
            if (entry == null)
                return null;
            entry.used = true;
            ADNative_Mintegral native = new ADNative_Mintegral();
            native.mgr = this;
            native.adUnitId = entry.adUnitId;
            native.fbId = entry.fbId;

            return native;
        }
    }
}
