/*
 * Declares one abstract ad type per format on ADBase. Each adds only what that format uses: a play
 * timeout, or for native ads a window parent, a switch duration and Close.
 */
using UnityEngine;
#pragma warning disable 1591

namespace PrireLor.AD
{
    #region 广告接口声明

    public abstract class ADNative : ADBase
    {
        public Transform windowParent;
        public float PlayTimeOut = 10;
        public float minSwitchDur = 3;
        
        public abstract void Close();
    }

    public abstract class ADRewardedVideo : ADBase
    {
        public float PlayTimeOut = 10;
    }

    public abstract class ADAppWall : ADBase
    {

    }

    public abstract class ADInterstitialVideo : ADBase
    {
        public float PlayTimeOut = 10;
    }

    public abstract class ADInterstitial : ADBase
    {
        public float PlayTimeOut = 10;
    }

    #endregion
}
