/*
 * A ScriptableObject, created from the editor menu, that holds the rule, manifest and root path
 * strings.
 */
using UnityEngine;
namespace XAsset
{
    [CreateAssetMenu(fileName = "XAssetSetting", menuName = "XAsset/XAssetSetting")]
    public class XAssetSetting : ScriptableObject
    {
        public string RulePath;
        public string ManifestPath;
        public string RootPath;
    }
}
