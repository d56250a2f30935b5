/*
 * Editor for dragging the three action buttons into a new layout. InitData attaches pointer
 * listeners to each button and hooks up the reset, save and close buttons. Pressing a button
 * brings it to the front under a highlight, and dragging moves it while keeping the grab point
 * under the pointer. Moves live only on the RectTransforms until SavaData stores them and raises
 * OnViewLayoutUP. Reopening reloads the stored layout, so any unsaved moves are dropped.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace MiniShuttlecock
{
    [Serializable]
    public class UIViewSetting
    {
        private MiniShuttleUIGame UIgame;
        public RectTransform rectTransform;
        public Button exit;
        public Button Reset;
        public Button save;
        public Image attackRect;
        public Image addAttackRect;
        public Image skillRect;
        public Image hightImage;

        public Action OnViewLayoutUP;
        public void InitData(MiniShuttleUIGame uigame)
        {
            UIgame = uigame;
            // All three buttons share these handlers, which act on the go argument.
            UIEventListener _atk = attackRect.gameObject.AddComponent<UIEventListener>();
            _atk.onDrag = OnDrag;
            _atk.onPointerDown = OnPointerDown;
            _atk.onBeginDrag = OnBeginDrag;

            UIEventListener _addAtk = addAttackRect.gameObject.AddComponent<UIEventListener>();
            _addAtk.onDrag = OnDrag;
            _addAtk.onPointerDown = OnPointerDown;
            _addAtk.onBeginDrag = OnBeginDrag;

            UIEventListener _skill = skillRect.gameObject.AddComponent<UIEventListener>();
            _skill.onDrag = OnDrag;
            _skill.onPointerDown = OnPointerDown;
            _skill.onBeginDrag = OnBeginDrag;

            Reset.onClick.AddListener(() => { ResetData(); });
            save.onClick.AddListener(() => { SavaData(); });
            exit.onClick.AddListener(() => { SetActive(false); });
        }
        private void OnPointerDown(GameObject go, BaseEventData eventData)
        {
            go.transform.SetAsLastSibling();
            // The highlight is reparented to the pressed button, so it travels with that button
            // while it is dragged.
            hightImage.transform.SetParent(go.transform);
            hightImage.transform.localPosition = Vector3.zero;
            hightImage.transform.localScale = Vector3.one * 0.8f;
            hightImage.gameObject.SetActive(true);
        }
        /// <summary>
        /// This is the grab offset in parent-local space, rewritten at each drag start and shared
        /// by the three buttons.
        /// </summary>
        Vector2 offse;
        private void OnBeginDrag(GameObject go, BaseEventData eventData)
        {
            PointerEventData p = eventData as PointerEventData;
            RectTransform canvas = go.transform.parent.GetComponent<RectTransform>();
            // For example, a button at (100,50) pressed at (110,60) stores (10,10). When the
            // pointer reaches (200,60), OnDrag sets (190,50), so the button does not jump to the
            // pointer.
            offse = MiniShuttleGameMgr.Instance.Utils.ScreenToCanvas(p.pressPosition, canvas) - go.GetComponent<RectTransform>().anchoredPosition;
        }
        private void OnDrag(GameObject go, BaseEventData eventData)
        {
            PointerEventData p = eventData as PointerEventData;
            RectTransform rect = go.GetComponent<RectTransform>();
            RectTransform canvas = go.transform.parent.GetComponent<RectTransform>();
            Vector2 screen = MiniShuttleGameMgr.Instance.Utils.ScreenToCanvas(p.position, canvas);
            rect.anchoredPosition = screen - offse;
        }
        public void ResetData()
        {
            UIViewLocalData.ResetData();
            UpdateLayout();
        }
        private void UpdateLayout()
        {
            attackRect.rectTransform.anchoredPosition = UIViewLocalData.GetAttackBTPos;
            addAttackRect.rectTransform.anchoredPosition = UIViewLocalData.GetAggravateAttackBTPos;
            skillRect.rectTransform.anchoredPosition = UIViewLocalData.GetSkillBTPos;
        }
        public void SavaData()
        {
            // The move-touch position is passed back unchanged from the stored data.
            UIViewLocalData.SaveData(attackRect.rectTransform.anchoredPosition,
                addAttackRect.rectTransform.anchoredPosition, skillRect.rectTransform.anchoredPosition, UIViewLocalData.GetMoveTouchPos);
            if (OnViewLayoutUP != null)
                OnViewLayoutUP();
        }
        public void SetActive(bool active)
        {
            rectTransform.gameObject.SetActive(active);
            // Hiding the view calls into UIgame, so InitData must run before SetActive(false).
            if (active)
            {
                hightImage.gameObject.SetActive(false);
                UpdateLayout();
            }
            else
            {
                UIgame.UIMain.OnCloseUIViewSetting();
            }
        }
    }
}
