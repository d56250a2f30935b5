using UnityEngine;

namespace PrireLor.UI
{
    /// <summary>
    /// A window opened by UIMgr. CloseType 0 destroys the window when it closes; 1 hides it and
    /// keeps it, so the next CreateUIByPath of its prefab shows it again.
    /// </summary>
    public class UIBase : MonoBehaviour
    {
        internal UIMgr mgr;
        internal string path;
        private bool closed;

        public virtual UIType UIType { get { return UIType.SceneUI; } }

        public virtual int CloseType { get { return 0; } }

        /// <summary>
        /// Runs when the window closes, by Close or by UIMgr.CloseAll.
        /// </summary>
        public virtual void OnClose()
        {
        }

        /// <summary>
        /// A second call before the window is shown again does nothing.
        /// </summary>
        public void Close()
        {
            if (closed || this == null)
            {
                return;
            }
            Close(CloseType != 1);
        }

        internal void Close(bool destroy)
        {
            bool wasOpen = !closed;
            closed = true;
            if (wasOpen)
            {
                OnClose();
            }
            if (mgr != null)
            {
                mgr.Closed(this, destroy);
            }
            if (destroy)
            {
                Destroy(gameObject);
            }
            else
            {
                gameObject.SetActive(false);
            }
        }

        internal void Opened()
        {
            closed = false;
        }
    }
}
