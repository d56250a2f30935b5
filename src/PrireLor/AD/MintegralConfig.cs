using System;
using System.Collections.Generic;
using UnityEngine;

namespace PrireLor.AD
{
    /// <summary>
    /// The ad network's app keys and the ad units of each kind, read from Resources.
    /// </summary>
    [CreateAssetMenu(fileName = "MintegralConfig", menuName = "AD/MintegralConfig")]
    public class MintegralConfig : ScriptableObject
    {
        [Serializable]
        public class ADStruct
        {
            public string adUnitId;
            /// <summary>
            /// Taken by a unit made from it; its unit's unload frees it.
            /// </summary>
            [NonSerialized]
            public bool used;
        }

        [Serializable]
        public class RewardedVideo : ADStruct
        {
            public string awardId;
        }

        [Serializable]
        public class Native : ADStruct
        {
            public string fbId;
        }

        public string AppID;
        public string AppKey;
        public List<RewardedVideo> RewardedVideoInfo = new List<RewardedVideo>();
        public List<ADStruct> InterstitialVideoInfo = new List<ADStruct>();
        public List<ADStruct> InterstitialInfo = new List<ADStruct>();
        public List<ADStruct> AppWallInfo = new List<ADStruct>();
        public List<Native> NativeInfo = new List<Native>();
    }
}
