/*
 * Shared base for the Fire Rides screens: Awake finds the scene's FireRidesGameMgr, and each
 * enable shows the saved best score with two decimals.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIFRBase : MonoBehaviour
{

    [System.NonSerialized]
    public FireRidesGameMgr fireRidesGameMgr;

    public Text topScore;
    public virtual void Awake()
    {
        fireRidesGameMgr = FindObjectOfType<FireRidesGameMgr>();

    }
    public virtual void OnEnable()
    {
        // A best score that was never saved reads as 0 and shows "0.00".
        topScore.text = PlayerPrefs.GetFloat(fireRidesGameMgr.BASTSCORE).ToString("f2");

    }




}
