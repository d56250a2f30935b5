/*
 * Turns on a ScrollRect's horizontal or vertical dragging only along the axes where this element's
 * rect is larger than the ScrollRect's own rect. It re-checks whenever this element's size
 * changes. If no ScrollRect is assigned, Awake searches up the parent chain for one.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;


namespace PrireLor.UI
{
    public class SizeToDragMode : UIBehaviour
    {
        public ScrollRect scrollRect;

        protected override void Awake()
        {
            base.Awake();
            Transform parent = transform.parent;
            // When scrollRect is already assigned, Awake runs no check, so the axes first update
            // on the next size change.
            if(scrollRect == null) 
            {
                while (parent != null)
                {
                    scrollRect = parent.GetComponent<ScrollRect>();
                    if (scrollRect != null)
                    {
                        OnRectTransformDimensionsChange();
                        return;
                    }
                    parent = parent.parent;
                }
            }
        }

        protected override void OnRectTransformDimensionsChange()
        {
            base.OnRectTransformDimensionsChange();

            RectTransform rt = GetComponent<RectTransform>();

            if(scrollRect == null)
            {
                XDebug.Log(" scrollRect is null", LogHelper.SYS);
                return;
            }
            RectTransform srt = scrollRect.GetComponent<RectTransform>();
            // Example: content 300 wide in a scroll rect 200 wide enables horizontal dragging. At
            // 200 or less, horizontal dragging is turned off.
            scrollRect.horizontal = rt.rect.width > srt.rect.width;
            scrollRect.vertical = rt.rect.height > srt.rect.height;
        }
    }
}
