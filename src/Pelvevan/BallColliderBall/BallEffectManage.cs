/*
 * Pools particle-effect GameObjects per EffectEnum, keeping each as a child of this manager and
 * reusing it while inactive. ShowEffect places a pooled instance, then after its root
 * ParticleSystem's duration runs a timed action that hides most effect types and calls the
 * caller's callback. ShowQuicknessEffect attaches an instance to a given parent and rescales its
 * particles. CreateEffect instantiates through BallGameManage and, on the first creation of a
 * type, records its duration and, for the quickness effect, the original child scales. Init must
 * run before any other call.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Pelvevan.Main;
using UnityEngine;

namespace Pelvevan.BallColliderBall
{
    public class BallEffectManage : MonoBehaviour
    {
        
        /// <summary>
        /// Inactive entries are free for reuse; an entry returns to the pool only by being
        /// deactivated.
        /// </summary>
        private Dictionary<EffectEnum, List<GameObject>> effectObjsDict;

        /// <summary>
        /// Read from the first instance created of each type and used for every later showing of
        /// that type.
        /// </summary>
        private Dictionary<EffectEnum, float> effectDurationDict = new Dictionary<EffectEnum, float>();

        /// <summary>
        /// Original local scales of the quickness prefab's particle systems, in
        /// GetComponentsInChildren order, captured before any rescaling.
        /// </summary>
        private List<Vector3> quickness;
        
        /// <summary>
        /// Positions of collision effects still playing. Only the keys matter, and a Vector3 key
        /// matches only an exactly equal position.
        /// </summary>
        private Dictionary<Vector3,GameObject> clnPosDict = new Dictionary<Vector3,GameObject>();
        
        public BallGameManage ballGameManage
        {
            get { return  FenraTra.Instance.DataCenter.Get<GameMainBall>(BallConst.key).ballGameManage; }
        }

        public void Init()
        {
            effectObjsDict = new Dictionary<EffectEnum, List<GameObject>>();
            foreach (EffectEnum effectEnum in Enum.GetValues(typeof(EffectEnum)))
            {
                effectObjsDict.Add(effectEnum,new List<GameObject>());
            }
        }

        public GameObject ShowQuicknessEffect(Transform parent)
        {
            GameObject go = GetEffectObj(EffectEnum.Quickness);
            go.transform.SetParent(parent);
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;
            go.transform.localEulerAngles = Vector3.zero;
            ParticleSystem[] particleSystems = go.GetComponentsInChildren<ParticleSystem>();
            // Index 0 is the root's own ParticleSystem and keeps scale one. Each child is set to
            // its stored original scale times the parent's x scale; for example, an original
            // (0.5,0.5,0.5) under a parent scaled 3 becomes (1.5,1.5,1.5).
            for (int i = 1; i < particleSystems.Length; i++)
            {
                particleSystems[i].gameObject.transform.localScale = quickness[i] * parent.transform.localScale.x;     
            }
            // No timed hide is scheduled, so the caller must deactivate the returned object to
            // free it.
            go.SetActive(true);
            return go;
        }
        
        public GameObject ShowEffect(EffectEnum effectEnum, Vector3 pos,Action action = null)
        {
            // A second collision effect at exactly the same position, while one is still playing
            // there, is skipped and null is returned.
            if (effectEnum == EffectEnum.Colloision)
            {
                if (clnPosDict.ContainsKey(pos))
                {
                    return null;
                }
            }

            GameObject effectObj = GetEffectObj(effectEnum);
            effectObj.transform.position = pos;
            effectObj.transform.localEulerAngles = Vector3.zero;
            effectObj.SetActive(true);
            Action effectAction = null;
            switch (effectEnum)
            {
                case EffectEnum.Birth:
                    effectAction += () =>
                    {
                        effectObj.SetActive(false);
                    };
                    break;
                case EffectEnum.Colloision:
                    // Marks this position busy until the timed action clears it.
                    clnPosDict[pos] = null;
                    effectAction += () =>
                    {
                        clnPosDict.Remove(pos);
                        effectObj.SetActive(false);
                    };
                    break;
                case EffectEnum.Kill:
                    effectAction += () =>
                    {
                        effectObj.SetActive(false);
                    };
                    break;
                case EffectEnum.Water:
                    effectAction += () =>
                    {
                        effectObj.SetActive(false);
                    };
                    break;
                case EffectEnum.Magma:
                    effectAction += () =>
                    {
                        effectObj.SetActive(false);
                    };
                    break;
                // Win, Quickness and Fireworks get no hide action, so they stay active, and out of
                // the pool, until other code deactivates them.
                case EffectEnum.Win:
                    
                    break;
                case EffectEnum.Quickness:
       
                    break;
                case EffectEnum.FallSmog:
                    effectAction += () =>
                    {
                        effectObj.SetActive(false);
                    };
                    break;
                case EffectEnum.Fireworks:

                    break;
            }

            // The caller's action runs after the built-in hide; if both are null, the coroutine
            // does nothing when it fires.
            effectAction += action;
            float duration = effectDurationDict[effectEnum];
            // The coroutine runs on this component, so disabling or destroying it drops pending
            // hides and callbacks.
            StartCoroutine(DelayFunction(duration,effectAction));
            return effectObj;
        }
        
        private GameObject GetEffectObj(EffectEnum effectEnum)
        {
            List<GameObject> gameObjectsList= effectObjsDict[effectEnum];
            // Returns the first inactive instance and creates a new one only when all are active.
            foreach (GameObject go in gameObjectsList)
            {
                if (!go.activeSelf)
                {
                    return go;
                }
            }
            return CreateEffect(effectEnum);
        }
        
        private GameObject CreateEffect(EffectEnum effectEnum)
        {
            GameObject go = null;
            switch (effectEnum)
            {
                case EffectEnum.Birth:
                    go = ballGameManage.CreateGameObj(BallConst.EffectBirth);
                    break;
                case EffectEnum.Colloision:
                    go = ballGameManage.CreateGameObj(BallConst.EffectColloision);
                    break;
                case EffectEnum.Kill:
                    break;
                case EffectEnum.Water:
                    go = ballGameManage.CreateGameObj(BallConst.EffectWater);
                    break;
                case EffectEnum.Magma:
                    go = ballGameManage.CreateGameObj(BallConst.EffectMagma);
                    break;
                case EffectEnum.Win:
                    go = ballGameManage.CreateGameObj(BallConst.EffectWin);
                    break;
                case EffectEnum.Quickness:
                    go = ballGameManage.CreateGameObj(BallConst.EffectQuickness);
                    // Scales are captured only from the first instance, before ShowQuicknessEffect
                    // has changed any.
                    if (quickness == null)
                    {
                        quickness = new List<Vector3>();
                        ParticleSystem[] particleSystems = go.GetComponentsInChildren<ParticleSystem>();
                        for (int i = 0; i < particleSystems.Length; i++)
                        {
                            quickness.Add(particleSystems[i].gameObject.transform.localScale);
                        }
                    }
                    break;
                case EffectEnum.FallSmog:
                    go = ballGameManage.CreateGameObj(BallConst.EffectFallSmog);
                    break;
                case EffectEnum.Fireworks:
                    go = ballGameManage.CreateGameObj(BallConst.EffectFireworks);
                    break;
            }

            if (!effectDurationDict.ContainsKey(effectEnum))
            {
                effectDurationDict[effectEnum] = go.GetComponent<ParticleSystem>().duration;
            }

            // New instances start hidden under this manager, so GetEffectObj treats them as free
            // until shown.
            go.SetActive(false);
            go.transform.SetParent(transform);
            effectObjsDict[effectEnum].Add(go);
            return go;
        }

        private IEnumerator DelayFunction(float duration, Action action)
        {
            yield return new WaitForSeconds(duration);
            action?.Invoke();
        }
    }
}
