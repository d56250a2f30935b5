/*
 * Restart screen: its button switches the manager to view 0 and then calls RestartGame; enabling
 * it only refreshes the best score through the base class.
 */
using UnityEngine; 
using UnityEngine.UI;
public class UIRestGame : UIFRBase
{
    public Slider gride;
    public Text grideTxt; 
    public Button againStart;

    public override void Awake()
    {
        base.Awake();
        againStart.onClick.AddListener(() =>
        {

            fireRidesGameMgr.ChangeView(0);

            fireRidesGameMgr.RestartGame();

        });

    }

    public override void OnEnable()
    {
        base.OnEnable();
     
    }



}
