using System;
using System.Collections.Generic;

namespace PrireLor.Common
{
    /// <summary>
    /// One cached resource of a logic block.
    /// </summary>
    public class CacheBase
    {
        public virtual void OnUpdate()
        {
        }

        /// <summary>
        /// Releases what the cache holds; onDone runs when that is finished.
        /// </summary>
        public virtual void Clear(Action onDone)
        {
            onDone();
        }
    }

    /// <summary>
    /// The caches of a logic block by key; Clear releases each and then reports once.
    /// </summary>
    public class CacheCenter
    {
        private readonly Dictionary<string, CacheBase> caches = new Dictionary<string, CacheBase>();

        public bool HaveData { get { return caches.Count > 0; } }

        public CacheBase Get(string key)
        {
            CacheBase c;
            caches.TryGetValue(key, out c);
            return c;
        }

        public void OnUpdate()
        {
            foreach (CacheBase c in new List<CacheBase>(caches.Values))
            {
                c.OnUpdate();
            }
        }

        public void Clear(Action onDone)
        {
            List<CacheBase> all = new List<CacheBase>(caches.Values);
            caches.Clear();
            int left = all.Count;
            if (left == 0)
            {
                onDone();
                return;
            }
            foreach (CacheBase c in all)
            {
                c.Clear(() =>
                {
                    if (--left == 0) onDone();
                });
            }
        }
    }
}
