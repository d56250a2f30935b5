/*
 * Shows frames per second in a UI Text, averaged over each span of at least UpdateTime seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowFPS : MonoBehaviour
{
    [Header("UGUI文本")]
    public Text Text;
    [Header("FPS更新频率")]
    public int UpdateTime = 1;
    private int count = 0;
    private float time = 0f;
    // Update is called once per frame
    void Update()
    {
        time += Time.deltaTime;
        count++;
        if (time >= UpdateTime)
        {
            // For example, 61 frames over 1.02 s shows about 59.8.
            Text.text = (count / time).ToString();
            time = 0;
            count = 0;
        }
    }
}
