/*
 * A selectable button that pulses its scaleTrans targets when clicked and passes path to the
 * hall's CreatUIByName. The GameMainHall comes from FenraTra's DataCenter under "Hall". An empty
 * path shows a short notice instead, and a missing hall logs an error.
 */
using DG.Tweening;
using Pelvevan.Main;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Pelvevan.Hall
{
    public class UICreatUIButton : Selectable, IPointerClickHandler
    {
        private GameMainHall mainHall;
        public RectTransform[] scaleTrans;

        public string path;

        protected override void Awake()
        {
            base.Awake();
            if (FenraTra.Instance != null)
            {
                // Looked up once; stays null if FenraTra had no instance at Awake.
                mainHall = FenraTra.Instance.DataCenter.Get<GameMainHall>("Hall");
            }
        }
        public void OnPointerClick(PointerEventData eventData)
        {
            // Scales up to 1.2 over 0.5 s, then back to 1 over 0.1 s; the pulse plays even when
            // path is empty.
            DoAnimation(Vector3.one* 1.2f, 0.5f,()=> { DoAnimation(Vector3.one, 0.1f); });
            if (string.IsNullOrEmpty(path))
            {
                mainHall?.UISimpleMsg.ShowSimpleMsg("暂未开放");
                return;
            }
            if (mainHall != null)
            {
                mainHall.CreatUIByName(path);
            }
            else
            {
                XDebug.LogError("UICreatUIButton GameMainHall 未找到");
            }
        }
        protected override void OnEnable()
        {
            base.OnEnable();
            // A zero-length tween resets every target to scale 1 each time the button is enabled.
            DoAnimation(Vector3.one,0);
        }

        private void DoAnimation(Vector3 scale, float time, TweenCallback isOnCallBack = null)
        {
            if (scaleTrans == null)
                return;
            for (int i = 0; i < scaleTrans.Length; i++)
            {
                // Only the last target's tween carries the callback, so it fires once per call.
                if (i != scaleTrans.Length - 1)
                {
                    scaleTrans[i].DOScale(scale, time);
                }
                else
                {
                    scaleTrans[i].DOScale(scale, time).OnComplete(isOnCallBack);
                }
            }
        }
    }
}
