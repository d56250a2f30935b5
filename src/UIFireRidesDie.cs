/*
 * Death screen with a five-second countdown ring; when it runs out, the game goes to view 2 as if
 * start over had been pressed. Revive plays a rewarded video: success resets the sphere and
 * returns to view 3, and any other result goes to view 2. The revived flag flips on each enable,
 * so after an offered revive succeeds, the next death hides the video offer (tvGo). Every path to
 * view 2 resets the flag.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class UIFireRidesDie : UIFRBase
{
    public Button revive;
    public Button startOver;
    public Image cirl;
    public Text newrecord;
    public GameObject tvGo;
    bool revived;
    bool beginTime;
    float waitTime = 5;
    public override void Awake()
    {
        base.Awake();
        newrecord.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        revive.onClick.AddListener(WatchADRevive);
        startOver.onClick.AddListener(WatchADAgainGame);
        fireRidesGameMgr.ADRewardedVideo.OnResult += CanRecive;
    }
    public override void OnEnable()
    {
        base.OnEnable();
        beginTime = true;
        // The offer appears only when no revive was used and the current score is at least 1.
        if (!revived) tvGo.SetActive(fireRidesGameMgr.curAllScore >= 1);
        else tvGo.SetActive(false);
       
        if (fireRidesGameMgr.showNewRecord)
        {
            newrecord.gameObject.SetActive(true);
            // The record text grows to 1.2 over 0.4 s, then settles back to 1 over 0.1 s.
            newrecord.transform.DOScale(1.2f, 0.4f).OnComplete(() =>
             {
                 newrecord.transform.DOScale(1, 0.1f);

             });
            newrecord.text = fireRidesGameMgr.curAllScore.ToString("f2");
            fireRidesGameMgr.txt_curScore.gameObject.SetActive(false);
            topScore.gameObject.SetActive(false);
        }
        else
        {
            newrecord.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
            newrecord.gameObject.SetActive(false);
            fireRidesGameMgr.txt_curScore.gameObject.SetActive(true);
            topScore.gameObject.SetActive(true);
        }
        // Flipped at the end of every enable; the timeout and failed-video paths set it back to
        // false.
        revived = !revived;

    }



    private void Update()
    {
        if (beginTime)
        {
            // waitTime counts down from 5; after 2 s it is 3, and the ring fill is 3/5 = 0.6.
            float time = (waitTime -= Time.deltaTime);
            if (time < 0)
            {
                tvGo.SetActive(false);
                waitTime = 5;
                beginTime = false;
                // Timeout takes the same route as the start over button.
                WatchADAgainGame();
            }
            else
            {
                cirl.fillAmount = time / 5;
            }
        }
       
    }
    /// <summary>
    /// Resets the timer and ring so the next enable starts a full five seconds.
    /// </summary>
    private void OnDisable()
    {
        revive.gameObject.SetActive(true);
        waitTime = 5;
        beginTime = false;
        cirl.fillAmount = 1;
    }


    /// <summary>
    /// Called with the outcome of the rewarded video.
    /// </summary>
    void CanRecive(PrireLor.AD.ADBase.Result result)
    {
        if (result == PrireLor.AD.ADBase.Result.Success)
        {
            fireRidesGameMgr.fireSphere.ResetGame();
            fireRidesGameMgr.ChangeView(3);
            fireRidesGameMgr.txt_curScore.gameObject.SetActive(true);
        }
        else
        {
            revived = false;
            fireRidesGameMgr.txt_curScore.gameObject.SetActive(true);
            fireRidesGameMgr.ChangeView(2);
        }


    }






    public void WatchADRevive()
    {
        fireRidesGameMgr.ADRewardedVideo.Play();

    }

    public void WatchADAgainGame()
    {
    
        revived = false;
        fireRidesGameMgr.txt_curScore.gameObject.SetActive(true);
        fireRidesGameMgr.ChangeView(2);
    }
}
