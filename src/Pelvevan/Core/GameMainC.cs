using Pelvevan.Main;
using UnityEngine;

namespace Pelvevan.Core
{
    /// <summary>
    /// The entry of one module: GameCenter registers it under its Key, then calls OnInit; when
    /// another module starts, OnClearData runs before its object is destroyed.
    /// </summary>
    public abstract class GameMainC : MonoBehaviour
    {
        public abstract string Key { get; }

        protected virtual void OnInit()
        {
        }

        protected virtual void OnClearData()
        {
        }

        internal void Init()
        {
            OnInit();
        }

        internal void ClearData()
        {
            OnClearData();
        }

        /// <summary>
        /// Leaves this module for another.
        /// </summary>
        public void GoTo(string key)
        {
            FenraTra.Instance.GameCenter.SwitchGame(key);
        }

        /// <summary>
        /// Loads an asset through the shared loader; null when there is none.
        /// </summary>
        public T XassetLoad<T>(string path) where T : Object
        {
            return FenraTra.Instance.GameCenter.Assets.Load<T>(path).asset as T;
        }
    }
}
