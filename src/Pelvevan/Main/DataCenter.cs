using System;
using System.Collections.Generic;

namespace Pelvevan.Main
{
    /// <summary>
    /// Values shared between modules by key. Every change is announced through OnChange.
    /// </summary>
    public class DataCenter
    {
        public enum ChangeType
        {
            Add,
            Modify,
            Remove,
        }

        private readonly Dictionary<string, object> data = new Dictionary<string, object>();

        public event Action<string, object, ChangeType> OnChange;

        /// <summary>
        /// The type's default for an unknown key or a value of another type.
        /// </summary>
        public T Get<T>(string key)
        {
            object value;
            if (data.TryGetValue(key, out value) && value is T)
            {
                return (T)value;
            }
            return default(T);
        }

        public void Set(string key, object value)
        {
            ChangeType type = data.ContainsKey(key) ? ChangeType.Modify : ChangeType.Add;
            data[key] = value;
            if (OnChange != null) OnChange(key, value, type);
        }

        public void Remove(string key)
        {
            if (!data.Remove(key)) return;
            if (OnChange != null) OnChange(key, null, ChangeType.Remove);
        }
    }
}
