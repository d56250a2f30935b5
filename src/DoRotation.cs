/*
 * Rotates a RectTransform with DOTween from inherited settings; unless itsLocation is true, the
 * start event first sets the world rotation from startValue read as Euler angles.
 */
using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;

public class DoRotation : GameTweenBase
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
                rect.rotation = Quaternion.Euler(startValue);
            });
        }

        if (space == Space.Local)
        {
            // LocalAxisAdd treats endValue as an offset added to the current rotation rather than
            // as a target.
            anim = rect.DORotate(endValue, time, RotateMode.LocalAxisAdd);
        }
        else if (space == Space.World )
        {
            anim = rect.DORotate(endValue, time, RotateMode.Fast);
        }
    }
}
