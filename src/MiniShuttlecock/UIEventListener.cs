/*
 * Forwards pointer-down, pointer-up and the three drag events raised on its GameObject to
 * assignable callbacks, passing the GameObject with the event data. Each handler checks its
 * callback first, so an unassigned one is skipped without error.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace MiniShuttlecock
{
    /// <summary>
    /// Hands the pointer and drag events of its object to callbacks, with the object.
    /// </summary>
    public class UIEventListener : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        /// <summary>
        /// The object is passed in, so one callback shared by many listeners can still tell which
        /// object raised the event.
        /// </summary>
        public Action<GameObject, BaseEventData> onPointerDown;
        public Action<GameObject, BaseEventData> onPointerUp;
        public Action<GameObject, BaseEventData> onBeginDrag;
        public Action<GameObject, BaseEventData> onDrag;
        public Action<GameObject, BaseEventData> onEndDrag;

        public void OnPointerDown(PointerEventData eventData)
        {
            if (onPointerDown != null) onPointerDown(gameObject, eventData);
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            if (onPointerUp != null) onPointerUp(gameObject, eventData);
        }

        public void OnBeginDrag(PointerEventData eventData)
        {
            if (onBeginDrag != null) onBeginDrag(gameObject, eventData);
        }

        public void OnDrag(PointerEventData eventData)
        {
            if (onDrag != null) onDrag(gameObject, eventData);
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            if (onEndDrag != null) onEndDrag(gameObject, eventData);
        }
    }
}
