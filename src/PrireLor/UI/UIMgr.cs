using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace PrireLor.UI
{
    /// <summary>
    /// Opens windows from their prefabs under the layer of their UIType, in a UI root made on the
    /// first open, and closes them one by one or all together.
    /// </summary>
    public class UIMgr
    {
        private readonly XAsset.Assets assets;
        private GameObject root;
        private readonly List<UIBase> open = new List<UIBase>();
        private readonly Dictionary<string, UIBase> kept = new Dictionary<string, UIBase>();

        public UIMgr(XAsset.Assets assets)
        {
            this.assets = assets;
        }

        public Transform GetUIParent(UIType type)
        {
            if (root == null)
            {
                root = new GameObject("UIRoot", typeof(RectTransform), typeof(Canvas));
                if (EventSystem.current == null)
                {
                    EventSystem.current = root.AddComponent<EventSystem>();
                }
                foreach (UIType t in Enum.GetValues(typeof(UIType)))
                {
                    GameObject layer = new GameObject(t.ToString(), typeof(RectTransform));
                    layer.transform.SetParent(root.transform, false);
                }
            }
            return root.transform.Find(type.ToString());
        }

        /// <summary>
        /// Opens the window of the prefab; a kept (hidden) window of the same prefab is shown
        /// again instead of a new one. With show false it is made hidden. Null when there is no
        /// such prefab.
        /// </summary>
        public GameObject CreateUIByPath(string path, bool show = true)
        {
            UIBase window;
            if (kept.TryGetValue(path, out window) && window != null)
            {
                kept.Remove(path);
            }
            else
            {
                GameObject prefab = assets.Load<GameObject>(path).asset as GameObject;
                if (prefab == null)
                {
                    XDebug.LogError("UI prefab not found: " + path);
                    return null;
                }
                UIBase template = prefab.GetComponent<UIBase>();
                Transform parent = GetUIParent(template != null ? template.UIType : UIType.WindowUI);
                GameObject go = UnityEngine.Object.Instantiate(prefab, parent, false);
                go.name = prefab.name;
                window = go.GetComponent<UIBase>();
                if (window == null)
                {
                    go.SetActive(show);
                    return go;
                }
                window.mgr = this;
                window.path = path;
            }
            window.Opened();
            open.Add(window);
            window.transform.SetAsLastSibling();
            window.gameObject.SetActive(show);
            return window.gameObject;
        }

        public T CreateUIByPath<T>(string path, bool show = true) where T : Component
        {
            GameObject go = CreateUIByPath(path, show);
            return go == null ? null : go.GetComponent<T>();
        }

        /// <summary>
        /// Closes every open window. With destroy true (the default) every window is destroyed,
        /// kept ones too, and so is the UI root; with false each closes as its CloseType says.
        /// </summary>
        public void CloseAll(bool destroy = true)
        {
            foreach (UIBase window in open.ToArray())
            {
                if (window != null)
                {
                    window.Close(destroy || window.CloseType != 1);
                }
            }
            open.Clear();
            if (!destroy)
            {
                return;
            }
            foreach (UIBase window in kept.Values)
            {
                if (window != null)
                {
                    UnityEngine.Object.Destroy(window.gameObject);
                }
            }
            kept.Clear();
            if (root != null)
            {
                UnityEngine.Object.Destroy(root);
                root = null;
            }
        }

        internal void Closed(UIBase window, bool destroyed)
        {
            open.Remove(window);
            if (!destroyed && window.path != null)
            {
                kept[window.path] = window;
            }
        }
    }
}
