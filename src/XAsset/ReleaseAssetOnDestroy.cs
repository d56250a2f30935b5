/*
 * Ties asset lifetimes to a GameObject: Register and Load attach at most one component per
 * GameObject, holding Assets by path. OnDestroy calls Release on each held Asset. Load returns the
 * held asset for a known path without loading it again.
 */
using System.Collections.Generic;
using UnityEngine;

namespace XAsset
{
    public class ReleaseAssetOnDestroy : MonoBehaviour
    {
        private Dictionary<string, Asset> assets = new Dictionary<string, Asset>();

        public static ReleaseAssetOnDestroy Register(GameObject go, Asset asset)
        {
            ReleaseAssetOnDestroy component = Init(go);
            // If the path is already held, the first Asset is kept and the new one is not stored
            // here.
            if (!component.assets.ContainsKey(asset.assetPath))
            {
                component.assets[asset.assetPath] = asset;
            }
            return component;
        }

        public static T Load<T>(GameObject go, string path, Assets assets) where T : Object
        {
            ReleaseAssetOnDestroy component = Init(go);
            if (component.assets.ContainsKey(path))
                return (T)component.assets[path].asset;

            Asset loaded = assets.Load<T>(path);
            // A load that yields no asset returns null and stores nothing for the path.
            if (loaded.asset == null)
                return null;

            component.assets[path] = loaded;
            return (T)loaded.asset;
        }

        private static ReleaseAssetOnDestroy Init(GameObject go)
        {
            ReleaseAssetOnDestroy component = go.GetComponent<ReleaseAssetOnDestroy>();
            if (component == null)
                component = go.AddComponent<ReleaseAssetOnDestroy>();
            return component;
        }

        private void OnDestroy()
        {
            foreach (KeyValuePair<string, Asset> pair in assets)
            {
                pair.Value.Release();
            }
            assets.Clear();
        }
    }
}
