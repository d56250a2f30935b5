/*
 * Skin picker. Awake clones copyItem once for each entry in the manager's sphereGo array, and each
 * clone reports its index back through select. The picked index moves one shared selection marker
 * under that item. On enable the marker starts at the saved selection, and the back button hides
 * the panel and asks fllowSphere to build the chosen sphere.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class UIFRSkin : MonoBehaviour
{
    public int selectIndex;//选择的ID 默认为0
    public Button back;
    public UIFRSkinItem copyItem;//复制项
    public Transform skinGrid;//皮肤Grid 
    public Transform selectState;//选择皮肤状态控制
    List<UIFRSkinItem> uIFRSkinItems;//所有皮肤项
    public FllowSphere fllowSphere;
    [System.NonSerialized]
    public FireRidesGameMgr fireRidesGameMgr;

    private void Awake()
    {

        fireRidesGameMgr = FindObjectOfType<FireRidesGameMgr>();
        back.onClick.AddListener(ClickBack);
        uIFRSkinItems = new List<UIFRSkinItem>();
        for (int i = 0; i < fireRidesGameMgr.sphereGo.Length; i++)
        {
            var newItem = Instantiate(copyItem, skinGrid);
            newItem.transform.localScale = Vector3.one;
            newItem.skinId = i;
            newItem.select += MoveSelectState;
            newItem.canClick = true;
            // Each item's thumbnail is the second sprite of that sphere's selectSprite array.
            newItem.skin.sprite = fireRidesGameMgr.sphereGo[i].selectSprite[1];
            uIFRSkinItems.Add(newItem);

        }
        
    }

    void MoveSelectState(int index)
    {
        selectIndex = index;
        // index must lie within uIFRSkinItems; a saved value beyond the number of items would
        // throw here.
        selectState.transform.SetParent(uIFRSkinItems[index].transform);
        selectState.transform.localPosition = Vector3.zero;
        selectState.transform.localScale = Vector3.one;
    }

    void ClickBack()
    {
        gameObject.SetActive(false);
        // Builds the sphere for selectIndex, the last item picked or the saved one shown on
        // enable.
        fllowSphere.CreateSphere(selectIndex);
    }

    private void OnEnable()
    {
        // GetInt returns 0 for an unsaved key, so the first skin is marked by default.
        MoveSelectState(PlayerPrefs.GetInt(fireRidesGameMgr.SELECTSPHERE));
    }
}
