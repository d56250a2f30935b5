/*
 * One button in the skin grid; clicking it passes skinId to whatever subscribed to select, but
 * only while canClick is true.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIFRSkinItem : MonoBehaviour
{

    public Button skinBtn;
    public Image skin;
    public int skinId;
    public System.Action<int> select;
    [System.NonSerialized]
    public bool canClick;
    // Start is called before the first frame update
    void Start()
    {
        skinBtn.onClick.AddListener(SelectSkin);

    }


    void SelectSkin()
    {
        if(canClick)select?.Invoke(skinId);
    }
   
 
}
