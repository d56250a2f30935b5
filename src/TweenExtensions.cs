/*
 * Shortcuts for fetching GameTweenBase components from a Transform.
 */
using DG.Tweening;
using UnityEngine;
public static class TweenExtensions
{
    public static GameTweenBase GetTween(this Transform target)
    {
        // Returns null when none is attached, while GetTweens returns an empty array instead.
        return target.GetComponent<GameTweenBase>();
    }

    public static GameTweenBase[] GetTweens(this Transform target)
    {
        return target.GetComponents<GameTweenBase>();
    }
}
