/*
 * Loads JSON config assets on demand and caches each built object by name, with helpers that copy
 * optional JSON fields into typed values. Get resolves a name, by default the type's name, and on
 * a cache miss DownConfig loads the file under _path through the XAsset loader, parses it with
 * LitJson, creates a new T and hands the JsonData to its ToConfig. ToConfig implementations can
 * read fields with the ConfigTool.Safe2Value overloads. The cache lives until Clear, after which
 * the next Get loads from assets again.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using LitJson;
using XAsset;

namespace PrireLor.Common
{
    public class ConfigManager
    {
        string _path;
        private XAsset.Assets _assets = null;
            
        public ConfigManager(string path, XAsset.Assets assets)
        {
            _path = path;
            _assets = assets;
        }

        /// <summary>
        /// Built configs keyed by name; an entry is added only when its asset loaded.
        /// </summary>
        Dictionary<string, object> pool = new Dictionary<string, object>();

        public T Get<T>() where T : IToConfig, new()
        {
            string name = typeof (T).Name;
            return Get<T>(name);
        }

        /// <summary>
        /// Two types that ask for the same name share one cache entry, and the cast below expects
        /// that entry to be a T.
        /// </summary>
        public T Get<T>(string name) where T : IToConfig, new()
        {
            if (!pool.ContainsKey(name))
            {
                DownConfig<T>(name);
            }

            // If DownConfig returned early because the asset was missing, no entry exists and this
            // indexer throws KeyNotFoundException.
            return (T) pool[name];
        }

        void DownConfig<T>(string name) where T : IToConfig, new()
        {
            // For example, _path "Config" and name "ItemConfig" give "Config/ItemConfig.json".
            string path = string.Format("{0}/{1}.json", _path, name);
            Asset asset = _assets.Load(path, typeof (System.Object));
            if (asset == null || asset.asset == null)
            {
                XDebug.LogError("Config path no exists:" + path);
                return;
            }

            // The loaded object's ToString result is parsed as the JSON text.
            JsonData jsonData = JsonMapper.ToObject(asset.asset.ToString());

            if (jsonData == null)
            {
                XDebug.LogError(name + "convert fail!");
            }
            T config = new T();
            config.ToConfig(jsonData);

            pool.Add(name, config);
        }

        public void Clear()
        {
            pool.Clear();
        }
    }

    /// <summary>
    /// Every Safe2Value overload leaves val untouched when the key is absent, so callers set
    /// defaults before calling.
    /// </summary>
    public static class ConfigTool
    {
        public static void Safe2Value(JsonData data, string key, ref int val)
        {
            if (data.ContainsKey(key))
            {
                val = (int) data[key];
            }
        }

        public static void Safe2Value(JsonData data, string key, ref List<int> val)
        {
            if (data.ContainsKey(key))
            {
                JsonData jd = data[key];
                // The list is replaced, not appended to, so a preset list is discarded when the
                // key exists.
                val = new List<int>();
                for (int i = 0; i < jd.Count; i++)
                {
                    val.Add((int) jd[i]);
                }
            }
        }

        public static void Safe2Value(JsonData data, string key, ref bool val)
        {
            if (data.ContainsKey(key))
            {
                val = (bool) data[key];
            }
        }

        public static void Safe2Value(JsonData data, string key, ref string val)
        {
            if (data.ContainsKey(key))
            {
                val = (string) data[key];
            }
        }

        public static void Safe2Value(JsonData data, string key, ref double val)
        {
            if (data.ContainsKey(key))
            {
                val = (double) data[key];
            }
        }

        public static void Safe2Value<T>(JsonData data, string key, ref T val) where T : IToConfig, new()
        {
            if (data.ContainsKey(key))
            {
                val = new T();
                val.ToConfig(data[key]);
            }
        }

        /// <summary>
        /// A null key treats data itself as the array, so Safe2Value(root, null, ref list) reads
        /// root[0] through root[Count-1]; a missing key returns with val unchanged.
        /// </summary>
        public static void Safe2Value<T>(JsonData data, string key, ref List<T> val) where T : IToConfig, new()
        {
            if (key != null)
            {
                if (data.ContainsKey(key))
                {
                    data = data[key];
                }
                else
                {
                    return;
                }
            }

            val = new List<T>();
            for (int i = 0; i < data.Count; i++)
            {
                T v = new T();

                v.ToConfig(data[i]);

                val.Add(v);
            }
        }

        public static void Safe2Value<T>(JsonData data, string key, ref T[] val) where T : IToConfig, new()
        {
            if (key != null)
            {
                if (data.ContainsKey(key))
                {
                    data = data[key];
                }
                else
                {
                    return;
                }
            }

            // The array is sized to the JSON element count before it is filled.
            val = new T[data.Count];
            for (int i = 0; i < data.Count; i++)
            {
                T v = new T();

                v.ToConfig(data[i]);

                val[i] = v;
            }
        }
    }
}
