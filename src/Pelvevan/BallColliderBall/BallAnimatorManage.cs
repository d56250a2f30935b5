/*
 * Maps each AnimatorEnum value to its own name and plays the Animator state of that name. Init
 * must run once before PlayAnim, because a second call throws on duplicate keys.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Pelvevan.BallColliderBall
{
    public class BallAnimatorManage : MonoBehaviour
    {
        public Dictionary<AnimatorEnum, string> animHashDict = new Dictionary<AnimatorEnum, string>();

        public void Init()
        {
            foreach (AnimatorEnum animatorEnum in System.Enum.GetValues(typeof(AnimatorEnum)))
            {
                animHashDict.Add(animatorEnum, animatorEnum.ToString());
            }
        }

        public void PlayAnim(Animator animator, AnimatorEnum animatorEnum)
        {
            string key = animHashDict[animatorEnum];
            animator.Play(key);
        }
    }
}
