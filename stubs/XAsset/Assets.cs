// Stand-in for the XAsset asset-bundle loader: Assets.Load reads the file at the path under Assets/
// through the engine stand-in (see README.md for what each kind of file becomes).
using System;
using UnityEngine;

namespace XAsset
{
    public class Asset
    {
        public string assetPath { get; internal set; }
        public UnityEngine.Object asset { get; internal set; }
        public int references { get; private set; } = 1;
        public void Release() { if (references > 0) references--; }
    }

    public class Assets
    {
        public Asset Load<T>(string path) where T : UnityEngine.Object => Load(path, typeof(T));
        public Asset Load(string path, Type type) => new Asset { assetPath = path, asset = AssetFiles.Load(path, type) };
    }
}
