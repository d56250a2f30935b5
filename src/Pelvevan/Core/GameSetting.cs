using UnityEngine;

namespace Pelvevan.Core
{
    /// <summary>
    /// A mini game's own settings; the hall lists each game under the tab of its orientation.
    /// </summary>
    [CreateAssetMenu(fileName = "GameSetting", menuName = "Pelvevan/GameSetting")]
    public class GameSetting : ScriptableObject
    {
        public enum ScreenOrientationEx
        {
            Portrait,
            Landscape,
        }

        public ScreenOrientationEx ScreenOrientation;
    }
}
