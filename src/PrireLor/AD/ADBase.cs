using UnityEngine;
using UnityEngine.Serialization;

namespace PrireLor.AD
{
    /// <summary>
    /// 广告基类
    /// </summary>
    public abstract class ADBase
    {
        /// <summary>
        /// SendResult skips the call when nothing is subscribed.
        /// </summary>
        public System.Action<Result> OnResult;
        public bool __clear;

        public abstract void OnLoad();      //加载
        public abstract bool CanPlay { get; }//是否可以播放
        public abstract void OnUpdate();    //更新
        public abstract void OnUnLoad();    //卸载
        public abstract void Play();        //播放

        /// <summary>
        /// 发送回调
        /// </summary>
        public void SendResult(Result r)
        {
            if (OnResult != null)
            {
                OnResult(r);
            }
        }

        /// <summary>
        /// 释放
        /// </summary>
        public void Unload()
        {
            // Only marks the unit. ADMgr.OnUpdate calls OnUnLoad and removes it on its next pass.
            // A unit not held by ADMgr is never unloaded this way.
            __clear = true;
        }

        /// <summary>
        /// 回调结果
        /// </summary>
        public enum Result
        {
            Success,    //成功
            Fail        //失败
        }
    }

}
