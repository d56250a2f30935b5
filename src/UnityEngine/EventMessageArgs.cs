using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// The values an event carries, by key. A missing key reads as the type's default.
    /// </summary>
    public class EventMessageArgs : IDisposable
    {
        private readonly Dictionary<string, object> messages = new Dictionary<string, object>();

        public void AddOrReplaceMessage(string key, object value)
        {
            messages[key] = value;
        }

        public T GetMessage<T>(string key)
        {
            object value;
            if (messages.TryGetValue(key, out value) && value is T)
            {
                return (T)value;
            }
            return default(T);
        }

        public void Dispose()
        {
            messages.Clear();
        }
    }
}
