/*
 * Lazily resolves one MonoBehaviour instance per subclass T. Instance first reuses any T already
 * in the scene, and otherwise creates a GameObject named after T, adds the component and calls
 * Init. Once any T is destroyed, Instance returns null until some T runs Awake again.
 */
using UnityEngine;

namespace PrireLor.Common
{
    public abstract class MonoSingletion<T> : MonoBehaviour where T : MonoSingletion<T>
    {
        protected static T m_instance;
        /// <summary>
        /// Static, so it is shared by all instances of the same T.
        /// </summary>
        static bool IsOnDestroy = false;
        protected MonoSingletion() {}

        public static T Instance
        {
            get
            {
                if (IsOnDestroy)
                {
                    return null;
                }
                if (m_instance == null)
                {
                    m_instance = FindObjectOfType<T>();
                    if (m_instance == null)
                    {
                        GameObject obj = new GameObject(typeof (T).Name);
                        m_instance = obj.AddComponent<T>();
                        // Init runs only for an instance created here, not for one found in the
                        // scene.
                        m_instance.Init();
                    }
                }
                return m_instance;
            }
        }

        public virtual void Init()
        {
        }

        void Awake()
        {
            IsOnDestroy = false;
        }

        void OnDestroy()
        {
            IsOnDestroy = true;
            StopAllCoroutines();
        }
    }
}
