/*
 * Forwards animation-event string keys to the OnAnimKey handler, and does nothing when no handler
 * is assigned.
 */
using UnityEngine;
namespace MiniShuttlecock
{
    /// <summary>
    /// 角色身上挂的动画检测消息
    /// </summary>
    public class MiniAnimEventFind : MonoBehaviour
    {
        public System.Action<string> OnAnimKey;
        public void AnimKey(string key)
        {
            if (OnAnimKey!=null)
                OnAnimKey(key);
        }
    }
}
