namespace Pelvevan.Hall.EventDispatchSync
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Typed receivers keyed by (event id, name). The first receiver of a key fixes its data type;
    /// receivers of another type, and dispatches of another type, are refused for that key.
    /// </summary>
    public class Dispatcher
    {
        private readonly Dictionary<CmdHead, Delegate> receivers = new Dictionary<CmdHead, Delegate>(new CmdHeadComparer());

        public Boolean RegisterReceiver<T>(int eventID, string subID, Action<T> action)
        {
            CmdHead key = new CmdHead(eventID, subID);
            Delegate current;
            if (receivers.TryGetValue(key, out current))
            {
                Action<T> typed = current as Action<T>;
                if (typed == null || Array.IndexOf(typed.GetInvocationList(), action) >= 0)
                {
                    return false;
                }
                receivers[key] = typed + action;
                return true;
            }
            receivers[key] = action;
            return true;
        }

        public void UnRegisterReceiver<T>(int eventID, string subID, Action<T> action)
        {
            CmdHead key = new CmdHead(eventID, subID);
            Delegate current;
            if (!receivers.TryGetValue(key, out current) || !(current is Action<T>))
            {
                return;
            }
            Action<T> left = (Action<T>)current - action;
            if (left == null)
            {
                receivers.Remove(key);
            }
            else
            {
                receivers[key] = left;
            }
        }

        public void Dispatch<T>(int eventID, string subID, T data)
        {
            Delegate current;
            if (receivers.TryGetValue(new CmdHead(eventID, subID), out current))
            {
                Action<T> typed = current as Action<T>;
                if (typed != null)
                {
                    typed(data);
                }
            }
        }

        /// <summary>
        /// The data type of the key's receivers; null when it has none.
        /// </summary>
        public Type GetType(int eventID, string subID)
        {
            Delegate current;
            if (!receivers.TryGetValue(new CmdHead(eventID, subID), out current))
            {
                return null;
            }
            return current.GetType().GetGenericArguments()[0];
        }

        public void Clear()
        {
            receivers.Clear();
        }
    }
}
