/*
 * Extension methods that pop a transform's scale by overshooting past the target and then settling
 * on it, in a DOTween sequence returned to the caller.
 */
using DG.Tweening;
using UnityEngine;

namespace Pelvevan.BallColliderBall
{
    public static class BallDotweenManage
    {
        public static Tween PlayExpandAnim(this Transform transform, Vector3 targetScale)
        {
            // Completing running tweens first makes rapid repeat calls start from the last target
            // rather than stacking. For example, target (2,2,2) goes to 2.6 in 0.12 s, then back
            // to 2 in 0.07 s.
            transform.DOComplete();
            Sequence sequence = DOTween.Sequence();
            Vector3 intermediateScale = targetScale * 1.3f;
            sequence.Append(transform.DOScale(intermediateScale, 0.12f))
                .Append(transform.DOScale(targetScale,0.07f));
            return sequence;
        }
        
        public static Tween PlayerShrinkAnim(this Transform transform, Vector3 targetScale)
        {
            transform.DOComplete();
            Sequence sequence = DOTween.Sequence();
            // Shrink mirrors the expand: it dips to 0.8 times the target in 0.08 s, then returns
            // in 0.05 s.
            Vector3 intermediateScale = targetScale * 0.8f;
            sequence.Append(transform.DOScale(intermediateScale, 0.08f))
                .Append(transform.DOScale(targetScale,0.05f));
            return sequence;

        }
    }
}
