/*
 * On Awake, makes the Canvas's CanvasScaler match height instead of width whenever the screen is
 * wider than 16:9.
 */
using UnityEngine;
using UnityEngine.UI;

//在CanvasScaler 里的一处补丁，当宽度超过plane的界限时可自动通过高消除黑边
//需添加脚本在Canvas上
public class CanvasScalerAdaptive : MonoBehaviour
{
    void Awake()
    {
        CanvasScaler scaler = GetComponent<CanvasScaler>();
        if ((float)Screen.width / Screen.height > 1.7777778f)
            scaler.matchWidthOrHeight = 1;
    }
}
