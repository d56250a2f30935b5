/*
 * Turns pointer presses and drags on a UI element into two named virtual input axes and into
 * static callbacks. Start registers the axes with CrossPlatformInputManager, and OnDestroy
 * unregisters them by the same names. OnPointerDown records the press point and sets a static
 * pressed flag for this instance's side. While that flag is set, OnDrag reports the drag offset
 * from the press point. OnPointerUp clears the flag, zeroes both axes and reports a zero vector
 * through onRelease.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityStandardAssets.CrossPlatformInput;

public class JoystickParent : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler
{
    /// <summary>
    /// Screen position where the current press began; every drag offset is measured from it.
    /// </summary>
    public Vector3 pressPosition; //位置

    public JoyType joytype;

    public string horizontalAxisName = "Horizontal1"; //定义操控杆的X轴;//
    public string verticalAxisName = "Vertical1"; //定义操控杆的Y轴
    private CrossPlatformInputManager.VirtualAxis m_HorizontalVirtualAxis; // X轴以外的虚拟轴
    private CrossPlatformInputManager.VirtualAxis m_VerticalVirtualAxis; // Y轴的虚拟轴

    /// <summary>
    /// Static, so one assigned handler serves every instance; the JoyType argument tells the
    /// listener which stick moved.
    /// </summary>
    public static Action<Vector2, JoyType> onPressing;
    public static Action<Vector2, JoyType> onRelease;
    /// <summary>
    /// Static flags shared by all instances of the same JoyType, written by CheckPress and read by
    /// GetPress.
    /// </summary>
    public static bool isPressed_left = false;
    public static bool isPressed_right = false;

    private void Start()
    {
        m_HorizontalVirtualAxis = new CrossPlatformInputManager.VirtualAxis(horizontalAxisName);
        CrossPlatformInputManager.RegisterVirtualAxis(m_HorizontalVirtualAxis);
        m_VerticalVirtualAxis = new CrossPlatformInputManager.VirtualAxis(verticalAxisName);
        CrossPlatformInputManager.RegisterVirtualAxis(m_VerticalVirtualAxis);
    }

    private void OnDestroy()
    {
        CrossPlatformInputManager.UnRegisterVirtualAxis(horizontalAxisName);
        CrossPlatformInputManager.UnRegisterVirtualAxis(verticalAxisName);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        CheckPress(true);
        pressPosition = eventData.pressPosition;
    }


    public void OnPointerUp(PointerEventData eventData)
    {
        CheckPress(false);
        m_HorizontalVirtualAxis.Update(0);
        m_VerticalVirtualAxis.Update(0);
        if (onRelease != null)
            onRelease.Invoke(Vector2.zero, joytype);
    }

    //当遥杆被拖动
    public void OnDrag(PointerEventData eventData)
    {
        if (GetPress())
            UpdateVirtualAxes(eventData.position);
    }

    /// <summary>
    /// 更新操作杆手柄的位置
    /// </summary>
    /// <param name="value"></param>
    private void UpdateVirtualAxes(Vector3 value)
    {
        // The sign flips make both axes equal the current position minus the press position: a
        // press at (100,100) dragged to (130,80) gives horizontal 30 and vertical -20, in raw
        // screen pixels with no clamping.
        var delta = pressPosition - value;
        delta.y = -delta.y;
        m_HorizontalVirtualAxis.Update(-delta.x);
        m_VerticalVirtualAxis.Update(delta.y);

        if (onPressing != null)
            onPressing.Invoke(new Vector2(-delta.x, delta.y), joytype);
    }

    /// <summary>
    /// 检查按键
    /// </summary>
    /// <param name="state"></param>
    private void CheckPress(bool state)
    {
        switch (joytype)
        {
            case JoyType.LEFT:
                isPressed_left = state;
                break;
            case JoyType.RIGHT:
                isPressed_right = state;
                break;
        }
    }

    /// <summary>
    /// 获得按键
    /// </summary>
    /// <returns></returns>
    private bool GetPress()
    {
        if (joytype == JoyType.LEFT)
        {
            return isPressed_left;
        }
        else if (joytype == JoyType.RIGHT && isPressed_right)
        {
            return isPressed_right;
        }
        return false;
    }
}
