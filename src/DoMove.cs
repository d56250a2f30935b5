/*
 * Moves a RectTransform with a DOTween tween built from inherited settings; unless itsLocation is
 * true, the start event first snaps the anchored position to startValue.
 */
using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;

public class DoMove : GameTweenBase
{
    protected override void InitTweener()
    {
        RectTransform rect = GetComponent<RectTransform>();

        if (!rect)
        {
            return;
        }
        if (!itsLocation)
        {
            onStart.AddListener(() =>
            {
                rect.anchoredPosition3D = startValue;
            });
        }
        // Local tweens localPosition and World tweens position; any other space leaves anim unset.
        if (space == Space.Local)
        {

            anim = rect.DOLocalMove(endValue, time);
        }
        else if (space == Space.World)
        {
            anim = rect.DOMove(endValue, time);
        }
    }
}
