/*
 * Shows one Mintegral native ad unit inside its own copy of the MintegralNativeWindow prefab and
 * keeps rotating campaigns. OnLoad instantiates the hidden window, pre-requests the unit,
 * subscribes to the native events and schedules a load. The loaded event parses the campaign JSON
 * and keeps the first campaign. ShowAd parents the window under windowParent, fills it, registers
 * the view and starts the next load; after minSwitchDur OnUpdate replays Play to swap in the newer
 * campaign. Close unregisters and hides the window, while OnUnLoad destroys it.
 */
using System;
using UnityEngine;

namespace PrireLor.AD
{
public class ADNative_Mintegral : ADNative
{
    public ADMgr_Mintegral mgr;
    public string adUnitId;
    public string fbId;

    /// <summary>
    /// Load state: -1 before OnLoad, 0 waiting for loadTimer, 1 request in flight, 2 a campaign is
    /// loaded.
    /// </summary>
    int loadstate = -1;
    /// <summary>
    /// Play state: 0 idle, 1 waiting for a load, 2 an ad is on screen.
    /// </summary>
    int playstate = 0;
    float loadTimer;
    float playTimer;
    private const float LoadTimeOut = 50f;
    /// <summary>
    /// The most recently loaded campaign, taken from the first element of the loaded JSON array.
    /// </summary>
    private MTGCampaign campaign;
    /// <summary>
    /// The campaign whose view is registered, which a newer loaded campaign may have replaced.
    /// </summary>
    private MTGCampaign shownCampaign;
    MTGCoverView.MTGButton coverViewButtonForiOS;
    MintegralNativeWindow window;
    public override bool CanPlay
    {
        get
        {
            return loadstate == 2;
        }
    }

    public override void OnLoad()
    {
        // The prefab is loaded, then instantiated, so only the copy is reparented and filled.
        window = Resources.Load<MintegralNativeWindow>("MintegralNativeWindow");
        window = UnityEngine.Object.Instantiate(window);
        window.gameObject.SetActive(false);
        // The pre-request uses the category and templates from Mintegral.nativeMobInfo.
        Mintegral.preRequestNativeAd(adUnitId, fbId, Mintegral.nativeMobInfo.adCategory.ToString(), Mintegral.nativeMobInfo.supportedTemplate);
        MintegralManager.onNativeLoadedEvent += onNativeLoadedEvent;
        MintegralManager.onNativeFailedEvent += onNativeFailedEvent;
        MintegralManager.onNativeLoggingImpressionEvent += onNativeLoggingImpressionEvent;
        DelayLoad(0);
    }

    /// <summary>
    /// Natives have no close event, so a logged impression is what reports Success.
    /// </summary>
    private void onNativeLoggingImpressionEvent(string obj)
    {
        SendResult(ADBase.Result.Success);
    }

    private void onNativeFailedEvent(string obj)
    {
        DelayLoad(3);
    }


    private void onNativeLoadedEvent(string campaignsJson)
    {
        MTGCampaignArrayWrapper wrapper = JsonUtility.FromJson<MTGCampaignArrayWrapper>(campaignsJson);
        // A payload with no campaigns is treated as a failed load and retried after 3 seconds.
        if (wrapper == null || wrapper.objects == null || wrapper.objects.Length == 0)
        {
            DelayLoad(3);
            return;
        }
        campaign = wrapper.objects[0];
        loadstate = 2;
        if (playstate == 1)
        {
            playstate = 0;
            Play();
        }
    }

    public override void OnUnLoad()
    {
        // Frees the config entry so the manager can create another native for this unit.
        MintegralConfig.Native entry = mgr.m_config.NativeInfo.Find(a => { return a.adUnitId == adUnitId; });
        if (entry != null)
        {
            entry.used = false;
        }
        MintegralManager.onNativeLoadedEvent -= onNativeLoadedEvent;
        MintegralManager.onNativeFailedEvent -= onNativeFailedEvent;
        MintegralManager.onNativeLoggingImpressionEvent -= onNativeLoggingImpressionEvent;
        // The window is destroyed only after the handlers are detached.
        if (window != null)
        {
            UnityEngine.Object.Destroy(window.gameObject);
            window = null;
        }
    }

    public override void OnUpdate()
    {
        if (loadstate == 0 && Time.realtimeSinceStartup >= loadTimer)
        {
            LoadAd();
            loadstate = 1;
            loadTimer = Time.realtimeSinceStartup + LoadTimeOut;
        }
        else if (loadstate == 1)
        {
            if (Time.realtimeSinceStartup >= loadTimer)
                DelayLoad(0);
        }

        if (playstate == 1)
        {
            if (Time.realtimeSinceStartup > playTimer)
            {
                SendResult(ADBase.Result.Fail);
                playstate = 0;
            }
        }
        else if (playstate == 2)
        {
            // While showing, once minSwitchDur passes the ad is swapped for the newly loaded
            // campaign; if none is ready yet, Play waits up to PlayTimeOut and then fails.
            if (Time.realtimeSinceStartup > playTimer)
            {
                playstate = 0;
                Play();
            }
        }
    }

    public override void Play()
    {
        if (playstate != 0)
            return;
        if (CanPlay)
        {
            ShowAd();
            playstate = 2;
        }
        else
        {
            playTimer = Time.realtimeSinceStartup + PlayTimeOut;
            playstate = 1;
        }
    }

    /// <summary>
    /// Close leaves loadstate alone, so loading continues and a later Play can show at once.
    /// </summary>
    public override void Close()
    {
        if (shownCampaign != null)
            Mintegral.unRegisterViewNativeAd(adUnitId, shownCampaign.index);
        shownCampaign = null;
        window.transform.SetParent(null);
        window.gameObject.SetActive(false);
        playstate = 0;
    }

    void DelayLoad(float time)
    {
        loadstate = 0;
        loadTimer = Time.realtimeSinceStartup + time;
    }

    private void LoadAd()
    {
        Mintegral.requestNativeAd(adUnitId);
    }

    /// <summary>
    /// If no campaign exists yet, it schedules a load and returns without showing anything.
    /// </summary>
    private void ShowAd()
    {
        if (campaign == null)
        {
            DelayLoad(0);
            return;
        }
        // The previous campaign's view is unregistered first, so only one view stays registered.
        if (shownCampaign != null)
            Mintegral.unRegisterViewNativeAd(adUnitId, shownCampaign.index);
        shownCampaign = campaign;
        // The window is reset to unit scale at the origin of windowParent before it is shown.
        window.transform.SetParent(windowParent);
        window.transform.localScale = Vector3.one;
        window.transform.localPosition = Vector3.zero;
        window.gameObject.SetActive(true);
        window.SetData(campaign);
        Mintegral.registerViewNativeAd(adUnitId, 0, 0, 1, 1, campaign.index);
        // The next campaign starts loading right away, and playTimer becomes the switch deadline
        // that OnUpdate checks while playstate is 2.
        DelayLoad(0);
        playTimer = Time.realtimeSinceStartup + minSwitchDur;
    }

    /// <summary>
    /// Creates a transparent MTGCoverView button under the window's transform, at position (0,0)
    /// with size (1,1).
    /// </summary>
    void DrawMVButtonJustForiOS()
    {
        float coverViewX = 0;
        float coverViewY = 0;
        float coverViewWidth = 1;
        float coverViewHeight = 1;
        Vector3 showPosition = new Vector3(coverViewX, coverViewY, 0);
        Vector2 showSize = new Vector2(coverViewWidth, coverViewHeight);
        coverViewButtonForiOS = new MTGCoverView.MTGButton();
        coverViewButtonForiOS.DrawMVButton(window.transform, showPosition, showSize, Color.clear);
    }
}
}
