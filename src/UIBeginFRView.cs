/*
 * Start screen for Fire Rides. Each time it is enabled it clears the manager's setOver flag and
 * shows only the play button. Pressing play hides that button, and 0.2 seconds later sets setOver
 * and reveals the begin button, which switches the manager to view 3. The settings and shop
 * buttons just activate their panels.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class UIBeginFRView : UIFRBase
{
    public Button beginGame;
    public Text _name;
    public Button playerGame;
    public Button shop;
    public Button set;
    public GameObject uiSet;
    public GameObject uiShop;
    public override void Awake()
    {

        base.Awake();
        beginGame.onClick.AddListener(() =>
        {
            fireRidesGameMgr.ChangeView(3);
        });
        playerGame.onClick.AddListener(PlayerGame);
        set.onClick.AddListener(() =>
        {
            uiSet.SetActive(true);
        });
        shop.onClick.AddListener(() =>
        {
            uiShop.SetActive(true);

        });
    }
    public override void OnEnable()
    {
        base.OnEnable();
        fireRidesGameMgr.setOver = false;
        _name.text = "Fire Rides";
        beginGame.gameObject.SetActive(false);
        playerGame.gameObject.SetActive(true);

    }

    void PlayerGame()
    {
        playerGame.gameObject.SetActive(false);
        StartCoroutine(AgainGame());

    }
    IEnumerator AgainGame()
    {
        yield return new WaitForSeconds(0.2f);
        fireRidesGameMgr.setOver = true;
        beginGame.gameObject.SetActive(true);
    }
}
