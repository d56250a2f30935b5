/*
 * A generic pool whose policy comes entirely from its events. SpawnObject reuses the first pooled
 * item that OnIfSpawn approves and passes it to OnCycleSpawning; otherwise it asks OnSpawning for
 * a new item and keeps it. RemoveObject never takes an item out of the list and only notifies
 * OnRemoveing, so OnIfSpawn must recognise items that are free again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = System.Object;

namespace PrireLor.Common
{
    public class ObjectPoolFactroy<T>
    {
        private List<T> Pools = new List<T>();

        public ObjectPoolFactroy()
        {
        }

        ~ObjectPoolFactroy()
        {
            Pools = null;
            OnIfSpawn = null;
            OnSpawning = null;
            OnCycleSpawning = null;
            OnRemoveing = null;
            OnClearAll = null;
        }

        public event Func<T, bool> OnIfSpawn;

        public event Func<T> OnSpawning;

        public event Action<T> OnCycleSpawning;

        public event Action<T> OnRemoveing;

        public event Action<List<T>> OnClearAll;

        public T SpawnObject()
        {
            // With no OnIfSpawn subscriber nothing matches, so every call creates a new item.
            var obj = Pools.Find(x => { return OnIfSpawn != null && OnIfSpawn(x); });

            if (obj == null)
            {
                if (OnSpawning != null)
                {
                    obj = OnSpawning();
                }

                // A newly created item stays in the pool for later reuse.
                Pools.Add(obj);
            }
            else if (OnCycleSpawning != null)
            {
                OnCycleSpawning(obj);
            }

            return obj;
        }

        public void RemoveObject(T obj)
        {
            // OnRemoveing is notified only when obj is found in the pool by Equals.
            var item = Pools.Find(x => { return x.Equals(obj); });
            if (item != null)
            {
                if (OnRemoveing != null)
                {
                    OnRemoveing(obj);
                }
            }
            
        }

        public virtual void ClearPools()
        {
            // The handler sees the full list before it is emptied.
            if (OnClearAll != null)
                OnClearAll(Pools);
            Pools.Clear();
        }

        public List<T> GetPool()
        {
            // Returns the live list, so changes made by callers affect the pool.
            return Pools;
        }
    }
}
