/*
 * Singleton component that caches the shared asset loader on Awake and loads GameObject prefabs by
 * path through it.
 */
using UnityEngine;
using XAsset;
using Pelvevan.Main;

public class GF_Resources : MonoBehaviour
{
    public static GF_Resources Instance;

    private Assets m_asset;

    private void Awake()
    {
        m_asset  = FenraTra.Instance.GameCenter.Assets;
        Instance = this;
    }

    public GameObject Load(string path)
    {
        GameObject obj = null;
        var asset = m_asset.Load<GameObject>(path);
        // Null comes back when the load gives nothing or the asset is not a GameObject.
        if (asset != null && asset.asset != null)
        {
            obj = asset.asset as GameObject;
        }

        return obj;
    }

}
