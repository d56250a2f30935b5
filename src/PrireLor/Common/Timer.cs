/*
 * Countdown timers driven by one static registry. Each Timer adds itself on construction,
 * Timer.Update must be called every frame to advance all of them, and Dispose or ClearAll removes
 * them. After SetTime, each tick reports the remaining time rounded up to whole seconds through
 * OnSecond whenever that count changes, then fires OnOver once when Time.time reaches the target.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PrireLor.Common
{
    public class Timer
    {
        public Action OnOver;
        public Action<int> OnSecond;

        string m_key;
        float targetTime;
        /// <summary>
        /// Starts at -1 so the first tick after SetTime always reports.
        /// </summary>
        int curSecond = -1;
        /// <summary>
        /// Starts true, so a new timer stays idle until SetTime.
        /// </summary>
        bool isOver = true;

        static List<Timer> list = new List<Timer>();

        /// <param name="key">释放时需要用到，如果没有也可以为null</param>
        public Timer(string key = null)
        {
            this.m_key = key;
            list.Add(this);
        }

        public static void Update()
        {
            for (int i = 0; i < list.Count; i++)
            {
                list[i].OnUpdate();
            }
        }

        public static void ClearAll()
        {
            list.Clear();
        }

        /// <summary>
        /// 设置定时器倒数时间
        /// </summary>
        /// <param name="t">倒数多少秒，支持小数</param>
        public void SetTime(float t)
        {
            // Measured against Time.time, the scaled game clock, so the countdown follows
            // Time.timeScale.
            targetTime = Time.time + t;
            isOver = false;
        }

        void OnUpdate()
        {
            if (isOver)
                return;

            // The remaining time is reported before the end check, so the final tick reports 0 and
            // then fires OnOver in the same call.
            TimeChange(targetTime - Time.time);
            if (Time.time >= targetTime)
            {
                isOver = true;
                if (OnOver != null)
                {
                    foreach (var d in OnOver.GetInvocationList())
                    {
                        var a = (Action)d;
                        // Only handlers with a non-null Target are invoked, so static-method
                        // handlers are skipped.
                        if (a.Target != null)
                        {
                            a.Invoke();
                        }
                    }
                }
            }
        }

        void TimeChange(float t)
        {
            // Remaining time 2.3 gives 3, 2.0 gives 2, 0.4 gives 1, and -0.1 gives 0.
            int l = t < 0 ? 0 : Mathf.CeilToInt(t);
            // SetTime does not reset curSecond, so when a restarted countdown's first value equals
            // the last one reported, OnSecond does not fire for it.
            if (curSecond != l)
            {
                curSecond = l;
                if (OnSecond != null)
                {
                    foreach (var d in OnSecond.GetInvocationList())
                    {
                        var a = (Action<int>)d;
                        if (a.Target != null)
                        {
                            a.Invoke(curSecond);
                        }
                    }
                }
            }
        }

        public void Dispose()
        {
            list.Remove(this);
        }
    }
}
