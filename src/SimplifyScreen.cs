using UnityEngine;

public class SimplifyScreen : MonoBehaviour
{
    private bool isSimplification;
    // Start is called before the first frame update
    void Start()
    {
        isSimplification = true;
    }

    // Update is called once per frame
    void LateUpdate()
    {
        if (isSimplification)
        {
            // 简化屏幕
            Screen.SetResolution((int)(PlayerPrefs.GetInt("width") * 0.7f), (int)(PlayerPrefs.GetInt("height") * 0.7f), true);
            isSimplification = false;
        }
    }
}
