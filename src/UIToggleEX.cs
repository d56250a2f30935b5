/*
 * A Toggle that shows child 0 when on and child 1 when off, in place of Unity's transitions. Awake
 * sets both children from isOn and keeps them in step through onValueChanged.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class UIToggleEX : Toggle
{
    public GameObject isOnObj;
    public GameObject isOffObj;

    protected override void Awake()
    {
        base.Awake();
        this.transition = Selectable.Transition.None;
        this.toggleTransition = Toggle.ToggleTransition.None;
        // This overwrites any inspector assignment, and the toggle must have at least two
        // children.
        isOnObj = transform.GetChild(0).gameObject;
        isOffObj = transform.GetChild(1).gameObject;
        isOnObj.SetActive(isOn);
        isOffObj.SetActive(!isOn);
        onValueChanged.AddListener(OnValue);
    }
    public override void OnPointerClick(PointerEventData eventData)
    {
        base.OnPointerClick(eventData);
        // A click always ends with this toggle on and the others in its group off; group must be
        // assigned.
        base.group.SetAllTogglesOff();
        this.isOn = true;
    }

    void OnValue(bool isTrue)
    {
        if (this.isOnObj != null)
        {
            isOnObj.SetActive(isTrue);
        }
        if (this.isOffObj != null)
        {
            isOffObj.SetActive(!isTrue);
        }
    }
}
