/*
 * Drives one Mintegral rewarded video unit with a polled load and play state machine. OnLoad
 * treats a video the SDK already reports ready as loaded; otherwise it schedules a request.
 * OnUpdate sends the request, retries after 50 seconds of silence, and fails a waiting Play after
 * PlayTimeOut. Play passes rewardId and userId to the SDK. The closed event reports Success only
 * when the reward was converted.
 */
using UnityEngine;

namespace PrireLor.AD
{
public class ADRewardedVideo_Mintegral : ADRewardedVideo
{
    public ADMgr_Mintegral mgr;
    public string adUnitId;
    /// <summary>
    /// The ad manager fills rewardId and userId; the empty defaults are what showRewardedVideo
    /// receives if it does not.
    /// </summary>
    public string rewardId = string.Empty;
    public string userId = string.Empty;

    /// <summary>
    /// Load state: -1 before OnLoad, 0 waiting for loadTimer, 1 request in flight, 2 ready.
    /// </summary>
    private int loadstate = -1;
    /// <summary>
    /// Play state: 0 idle, 1 waiting for a load, 2 showing until a closed or shown-failed event.
    /// </summary>
    private int playstate = 0;
    private float loadTimer;
    private float playTimer;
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
        // A video already cached by the SDK is playable at once, with no new request.
        if (!Mintegral.isVideoReadyToPlay(adUnitId))
            DelayLoad(0);
        else
            loadstate = 2;
        MintegralManager.onRewardedVideoLoadedEvent += onRewardedVideoLoadedEvent;
        MintegralManager.onRewardedVideoFailedEvent += OnRewardedVideoFailedEvent;
        MintegralManager.onRewardedVideoShownEvent += onRewardedVideoShownEvent;
        MintegralManager.onRewardedVideoShownFailedEvent += onRewardedVideoShownFailedEvent;
        MintegralManager.onRewardedVideoClosedEvent += onRewardedVideoClosedEvent;
    }

    private void onRewardedVideoClosedEvent(MintegralManager.MTGRewardData rewardData)
    {
        playstate = 0;
        // Success only when rewardData.converted is true; a video closed without it reports Fail.
        if (rewardData.converted)
            SendResult(ADBase.Result.Success);
        else
            SendResult(ADBase.Result.Fail);
    }

    /// <summary>
    /// Showing failed, so a reload starts at once and the caller gets Fail.
    /// </summary>
    private void onRewardedVideoShownFailedEvent(string obj)
    {
        playstate = 0;
        DelayLoad(0);
        SendResult(ADBase.Result.Fail);
    }

    /// <summary>
    /// The next video starts loading as soon as one is shown.
    /// </summary>
    private void onRewardedVideoShownEvent()
    {
        DelayLoad(0);
    }

    /// <summary>
    /// A failed load waits 5 seconds before the next request, longer than the interstitials' 3.
    /// </summary>
    private void OnRewardedVideoFailedEvent(string obj)
    {
        DelayLoad(5f);
    }

    private void onRewardedVideoLoadedEvent(string loadedUnitId)
    {
        // The event is shared by every unit; loadedUnitId names the one that loaded.
        if (loadedUnitId != adUnitId)
            return;
        loadstate = 2;
        if (playstate == 1)
        {
            playstate = 0;
            Play();
        }
    }

    void DelayLoad(float time)
    {
        loadstate = 0;
        loadTimer = Time.realtimeSinceStartup + time;
    }

    public override void OnUnLoad()
    {
        MintegralConfig.RewardedVideo entry = mgr.m_config.RewardedVideoInfo.Find(a => { return a.adUnitId == adUnitId; });
        if (entry != null)
        {
            entry.used = false;
        }

        MintegralManager.onRewardedVideoLoadedEvent -= onRewardedVideoLoadedEvent;
        MintegralManager.onRewardedVideoFailedEvent -= OnRewardedVideoFailedEvent;
        MintegralManager.onRewardedVideoShownEvent -= onRewardedVideoShownEvent;
        MintegralManager.onRewardedVideoShownFailedEvent -= onRewardedVideoShownFailedEvent;
        MintegralManager.onRewardedVideoFailedEvent -= OnRewardedVideoFailedEvent;
        MintegralManager.onRewardedVideoClosedEvent -= onRewardedVideoClosedEvent;
    }

    public override void OnUpdate()
    {
        if (loadstate == 0)
        {
            if (Time.realtimeSinceStartup >= loadTimer)
            {
                Mintegral.requestRewardedVideo(adUnitId);
                loadstate = 1;
                loadTimer = Time.realtimeSinceStartup + LoadTimeOut;
            }
        }
        else if (loadstate == 1)
        {
            // The request is sent again if no loaded or failed event arrives within 50 seconds.
            if (Time.realtimeSinceStartup >= loadTimer)
                DelayLoad(0);
        }

        if (playstate == 1)
        {
            // If a waiting Play outlives PlayTimeOut, it reports Fail and returns to idle.
            if (Time.realtimeSinceStartup > playTimer)
            {
                SendResult(ADBase.Result.Fail);
                playstate = 0;
            }
        }
    }

    public override void Play()
    {
        // Repeated Play calls are ignored while one is waiting or showing.
        if (playstate != 0)
            return;
        if (CanPlay)
        {
            Mintegral.showRewardedVideo(adUnitId, rewardId, userId);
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
