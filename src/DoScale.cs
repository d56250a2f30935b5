/*
 * Scales a RectTransform to endValue over time with DOTween; unless itsLocation is true, the start
 * event first resets localScale to startValue.
 */
using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;

public class DoScale : GameTweenBase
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
                rect.localScale = startValue;
            });
        }

        anim = rect.DOScale(endValue, time);

    }
}
