using UnityEngine;

namespace PrireLor.AD
{
/// <summary>
/// Drives one Mintegral interstitial unit with the same polled state machine as the interstitial
/// video: a delayed request, a 50-second retry, and Play either showing at once or waiting up to
/// PlayTimeOut for the load. OnLoad subscribes to MintegralManager's static interstitial events and
/// OnUnLoad detaches them and marks the config entry unused.
/// </summary>
public class ADInterstitial_Mintegral : ADInterstitial
{
    public ADMgr_Mintegral mgr;
    public string adUnitId;

    /// <summary>
    /// Load state: -1 before OnLoad, 0 waiting for loadTimer, 1 request in flight, 2 loaded.
    /// </summary>
    int loadstate = -1;
    /// <summary>
    /// Play state: 0 idle, 1 waiting for a load before showing, 2 showing.
    /// </summary>
    int playstate = 0;
    float loadTimer;
    float playTimer;
    private const float LoadTimeOut = 50f;
    public override bool CanPlay
    {
        get
        {
            return loadstate == 2;
        }
    }

    public override void OnLoad()
    {
        DelayLoad(0);
        MintegralManager.onInterstitialLoadedEvent += onInterstitialLoadedEvent;
        MintegralManager.onInterstitialFailedEvent += onInterstitialFailedEvent;
        MintegralManager.onInterstitialShownEvent += onInterstitialShownEvent;
        MintegralManager.onInterstitialShownFailedEvent += onInterstitialShownFailedEvent;
        MintegralManager.onInterstitialDismissedEvent += onInterstitialDismissedEvent;
    }

    void DelayLoad(float time)
    {
        loadstate = 0;
        loadTimer = Time.realtimeSinceStartup + time;
    }

    /// <summary>
    /// The loaded event carries no unit id, so this handler reacts to any interstitial load; a Play
    /// that is waiting is then replayed.
    /// </summary>
    private void onInterstitialLoadedEvent()
    {
        loadstate = 2;
        if (playstate == 1)
        {
            playstate = 0;
            Play();
        }
    }

    /// <summary>
    /// Closing the interstitial counts as Success.
    /// </summary>
    private void onInterstitialDismissedEvent()
    {
        playstate = 0;
        SendResult(ADBase.Result.Success);
    }

    /// <summary>
    /// Showing failed, so a new load starts right away and the caller gets Fail.
    /// </summary>
    private void onInterstitialShownFailedEvent(string obj)
    {
        playstate = 0;
        DelayLoad(0);
        SendResult(ADBase.Result.Fail);
    }

    /// <summary>
    /// As soon as one ad shows, the next is requested, so CanPlay is false until it loads.
    /// </summary>
    private void onInterstitialShownEvent()
    {
        DelayLoad(0);
    }

    private void onInterstitialFailedEvent(string obj)
    {
        // A failed load waits 3 seconds before the next request.
        DelayLoad(3f);
    }

    public override void OnUnLoad()
    {
        MintegralConfig.ADStruct entry = mgr.m_config.InterstitialInfo.Find(a => { return a.adUnitId == adUnitId; });
        if (entry != null)
        {
            entry.used = false;
        }
        MintegralManager.onInterstitialLoadedEvent -= onInterstitialLoadedEvent;
        MintegralManager.onInterstitialFailedEvent -= onInterstitialFailedEvent;
        MintegralManager.onInterstitialShownEvent -= onInterstitialShownEvent;
        MintegralManager.onInterstitialShownFailedEvent -= onInterstitialShownFailedEvent;
        MintegralManager.onInterstitialDismissedEvent -= onInterstitialDismissedEvent;
    }

    public override void OnUpdate()
    {
        if (loadstate == 0 && Time.realtimeSinceStartup >= loadTimer)
        {
            // The request goes out on the first update once the delay set by DelayLoad has passed;
            // loadTimer then holds the 50-second timeout below.
            Mintegral.requestInterstitialAd(adUnitId);
            loadstate = 1;
            loadTimer = Time.realtimeSinceStartup + LoadTimeOut;
        }
        else if (loadstate == 1)
        {
            // After 50 seconds with no answer, the request is sent again.
            if (Time.realtimeSinceStartup >= loadTimer)
                DelayLoad(0);
        }

        if (playstate == 1)
        {
            // If the waiting Play outlives PlayTimeOut, it ends with Fail and playstate returns to
            // idle.
            if (Time.realtimeSinceStartup > playTimer)
            {
                SendResult(ADBase.Result.Fail);
                playstate = 0;
            }
        }
    }

    public override void Play()
    {
        // Calls made while waiting or showing are dropped.
        if (playstate != 0)
            return;
        if (CanPlay)
        {
            Mintegral.showInterstitialAd(adUnitId);
            playstate = 2;
        }
        else
        {
            playTimer = Time.realtimeSinceStartup + PlayTimeOut;
            playstate = 1;
        }
    }
}
}
