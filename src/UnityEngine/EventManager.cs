/*
 * Global event bus keyed by string: each key maps to one multicast Action<EventMessageArgs> in a
 * static dictionary shared by all callers. Registering the same delegate twice is ignored, and
 * unregistering drops the key once no handler is left. Posting runs the handlers synchronously in
 * registration order, then disposes the args whether or not anyone listened.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

namespace UnityEngine
{
    /// <summary>
    /// 事件管理器
    /// </summary>
    public class EventManager
    {
        //事件任务字典
        static readonly Dictionary<string, Action<EventMessageArgs>> eventTask = new Dictionary<string, Action<EventMessageArgs>>();

        /// <summary>
        /// 注册事件
        /// </summary>
        /// <param name="eventKey">注册的事件键值</param>
        /// <param name="actionValue">注册的方法委托</param>
        public static void RegisterEvent(string eventKey, Action<EventMessageArgs> actionValue)
        {
            if (!eventTask.ContainsKey(eventKey))
            {
                eventTask[eventKey] = actionValue;
            }
            else
            {
                if (eventTask[eventKey] != null)  // 判断事件是否为空 
                {
                    foreach (Delegate val in eventTask[eventKey].GetInvocationList()) // 判断是否已存在（处理重复）
                    {
                        // Delegate equality compares target and method, so the same method
                        // registered again on the same object counts as a duplicate.
                        if (val.Equals(actionValue))
                        {
                            //已经存在了
                            return;
                        }
                    }
                }
                //存在则继续添加在原有的eventTask[@event]字典对应值生成新值
                eventTask[eventKey] += actionValue;
            }
        }

        /// <summary>
        /// 取消事件
        /// </summary>
        /// <param name="eventKey">取消事件的键值</param>
        /// <param name="actionValue">取消事件的方法委托</param>
        public static void UnregisterEvent(string eventKey, Action<EventMessageArgs> actionValue)
        {
            if (eventTask.ContainsKey(eventKey))
            {
                // Removing a delegate that was never registered leaves the handler list unchanged.
                eventTask[eventKey] -= actionValue;//从字典此@event的Action中移除
                if (eventTask[eventKey] == null)     //同时如果当前@event的Action为空了可以彻底删掉此事件
                {
                    eventTask.Remove(eventKey);
                }
            }

        }

        /// <summary>
        /// 释放事件
        /// </summary>
        /// <param name="eventKey">释放事件键</param>
        /// <param name="args">释放事件赋值</param>
        public static void PostEvent(string eventKey, EventMessageArgs args)
        {
            if (eventTask.ContainsKey(eventKey))
            {
                // A handler that throws stops the handlers after it and skips the Dispose below. A
                // handler added during the call does not run until the next post, since delegates
                // are immutable.
                eventTask[eventKey](args); // 执行事件
            }
            args.Dispose();
        }
    }
}
