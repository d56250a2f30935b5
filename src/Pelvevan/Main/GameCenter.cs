using Pelvevan.Core;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Pelvevan.Main
{
    /// <summary>
    /// Runs one module at a time: each lives in its own scene, whose objects come from its root
    /// prefab Assets/Games/key/key.prefab.
    /// </summary>
    public class GameCenter
    {
        public const string ModulePath = "Assets/Games/{0}/{0}.prefab";

        public XAsset.Assets Assets { get; private set; }

        private GameObject current;

        public GameCenter()
        {
            Assets = new XAsset.Assets();
        }

        /// <summary>
        /// Ends the running module (its OnClearData, then its scene's objects are destroyed) and
        /// starts the named one. Its GameMainC is in the DataCenter under its Key before its OnInit runs.
        /// </summary>
        public void SwitchGame(string key)
        {
            if (current != null)
            {
                GameMainC running = current.GetComponent<GameMainC>();
                if (running != null)
                {
                    running.ClearData();
                    FenraTra.Instance.DataCenter.Remove(running.Key);
                }
                current = null;
            }
            // The module's scene replaces the running one; its objects come from the root prefab.
            SceneManager.LoadScene(key);
            GameObject prefab = Assets.Load<GameObject>(string.Format(ModulePath, key)).asset as GameObject;
            if (prefab == null)
            {
                XDebug.LogError("Module not found: " + key);
                return;
            }
            current = Object.Instantiate(prefab);
            current.name = key;
            GameMainC main = current.GetComponent<GameMainC>();
            if (main != null)
            {
                FenraTra.Instance.DataCenter.Set(main.Key, main);
                main.Init();
            }
        }

        public void OnUpdate()
        {
        }
    }
}
