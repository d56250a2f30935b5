using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace PrireLor.UI
{
    /// <summary>
    /// An on-screen stick: onEnter when pressed, onMove every frame while held with the offset
    /// from the press point (length at most 1, radius pixels being full tilt), onLeave on release.
    /// </summary>
    public class JoyStick : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler
    {
        public float radius = 100f;
        public Action onEnter;
        public Action<Vector2> onMove;
        public Action onLeave;

        private bool held;
        private Vector2 pressPosition;
        private Vector2 delta;

        public void OnPointerDown(PointerEventData eventData)
        {
            held = true;
            pressPosition = eventData.position;
            delta = Vector2.zero;
            if (onEnter != null) onEnter();
        }

        public void OnDrag(PointerEventData eventData)
        {
            delta = Vector2.ClampMagnitude((eventData.position - pressPosition) / radius, 1f);
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            held = false;
            delta = Vector2.zero;
            if (onLeave != null) onLeave();
        }

        private void Update()
        {
            if (held && onMove != null) onMove(delta);
        }
    }
}
