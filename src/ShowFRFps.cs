/*
 * Shows the frame rate in a UI text by counting frames until UpdateTime elapses and dividing. For
 * example, 60 frames in 1.0 second show "60".
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowFRFps : MonoBehaviour {
    [Header("UGUI文本")]
    public Text Text;

    int count;
    float time;
    [Header("FPS更新频率")]
    public float UpdateTime = 1;


    // Update is called once per frame
    void Update () {
        time += Time.deltaTime;
        count++;
        if (time >= UpdateTime)
        {
            Text.text = (count / time).ToString("f0");
            time = 0;
            count = 0;
        }
	}
}
