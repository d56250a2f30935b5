/*
 * A Selectable that carries a tip string with a default value; pointer-down behaves as in the base
 * class.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class UITipButton : Selectable
{
    public string tipValue = "暂未开放";
    public override void OnPointerDown(PointerEventData eventData)
    {
        base.OnPointerDown(eventData);
    }
}
