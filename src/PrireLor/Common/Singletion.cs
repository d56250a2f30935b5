/*
 * Lazily creates one instance of T the first time Instance is read and calls its Init once, right
 * after construction.
 */
using UnityEngine;

namespace PrireLor.Common
{
    public abstract class Singletion<T> where T : Singletion<T>, new()
    {
        protected static T m_instance;
        protected Singletion() { }

        public static T Instance
        {
            get
            {
                if (m_instance == null)
                {
                    m_instance = new T();
                    m_instance.Init();
                }
                return m_instance;
            }
        }

        protected virtual void Init()
        {
        }
    }
}
