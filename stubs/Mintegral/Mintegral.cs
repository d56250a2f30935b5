// Stand-in for the Mintegral ad SDK: an ad network that never fills. Every load request fails on
// the next frame, so no ad is ready and no reward is ever granted. Only a test's own call to
// Mintegral.TestFill may make it fill and report a watched (converted) or skipped ad.
using System;
using System.Collections.Generic;
using UnityEngine;

public class MTGCampaign
{
    public int index;
    public string appName, appDesc, adCall, iconUrl, imageUrl;
}

public class MTGCampaignArrayWrapper
{
    public MTGCampaign[] objects;
}

public class MTGCoverView
{
    public class MTGButton
    {
        public void DrawMVButton(Transform parent, Vector3 position, Vector2 size, Color color) { }
    }
}

public static class MintegralManager
{
    public class MTGRewardData
    {
        public bool converted;
    }

    public static event Action<string> onRewardedVideoLoadedEvent, onRewardedVideoFailedEvent, onRewardedVideoShownFailedEvent;
    public static event Action onRewardedVideoShownEvent;
    public static event Action<MTGRewardData> onRewardedVideoClosedEvent;
    public static event Action<string> onInterstitialVideoLoadedEvent, onInterstitialVideoFailedEvent, onInterstitialVideoShownFailedEvent;
    public static event Action<string> onInterstitialVideoShownEvent;
    public static event Action<string> onInterstitialVideoDismissedEvent;
    public static event Action onInterstitialLoadedEvent, onInterstitialShownEvent, onInterstitialDismissedEvent;
    public static event Action<string> onInterstitialFailedEvent, onInterstitialShownFailedEvent;
    public static event Action<string> onNativeLoadedEvent, onNativeFailedEvent, onNativeLoggingImpressionEvent;

    /// <summary>Drops every handler (a fresh SDK).</summary>
    internal static void Clear()
    {
        onRewardedVideoLoadedEvent = onRewardedVideoFailedEvent = onRewardedVideoShownFailedEvent = null;
        onRewardedVideoShownEvent = null;
        onRewardedVideoClosedEvent = null;
        onInterstitialVideoLoadedEvent = onInterstitialVideoFailedEvent = onInterstitialVideoShownFailedEvent = onInterstitialVideoShownEvent = onInterstitialVideoDismissedEvent = null;
        onInterstitialLoadedEvent = onInterstitialShownEvent = onInterstitialDismissedEvent = null;
        onInterstitialFailedEvent = onInterstitialShownFailedEvent = null;
        onNativeLoadedEvent = onNativeFailedEvent = onNativeLoggingImpressionEvent = null;
    }

    internal static void RewardedLoaded(string id) => onRewardedVideoLoadedEvent?.Invoke(id);
    internal static void RewardedFailed(string e) => onRewardedVideoFailedEvent?.Invoke(e);
    internal static void RewardedShown() => onRewardedVideoShownEvent?.Invoke();
    internal static void RewardedShownFailed(string e) => onRewardedVideoShownFailedEvent?.Invoke(e);
    internal static void RewardedClosed(bool converted) => onRewardedVideoClosedEvent?.Invoke(new MTGRewardData { converted = converted });
    internal static void IVLoaded(string id) => onInterstitialVideoLoadedEvent?.Invoke(id);
    internal static void IVFailed(string e) => onInterstitialVideoFailedEvent?.Invoke(e);
    internal static void IVShown(string id) => onInterstitialVideoShownEvent?.Invoke(id);
    internal static void IVShownFailed(string e) => onInterstitialVideoShownFailedEvent?.Invoke(e);
    internal static void IVDismissed(string id) => onInterstitialVideoDismissedEvent?.Invoke(id);
    internal static void ILoaded() => onInterstitialLoadedEvent?.Invoke();
    internal static void IFailed(string e) => onInterstitialFailedEvent?.Invoke(e);
    internal static void IShown() => onInterstitialShownEvent?.Invoke();
    internal static void IShownFailed(string e) => onInterstitialShownFailedEvent?.Invoke(e);
    internal static void IDismissed() => onInterstitialDismissedEvent?.Invoke();
    internal static void NLoaded(string json) => onNativeLoadedEvent?.Invoke(json);
    internal static void NFailed(string e) => onNativeFailedEvent?.Invoke(e);
    internal static void NImpression(string id) => onNativeLoggingImpressionEvent?.Invoke(id);
}

public static class Mintegral
{
    const string NoFill = "no fill";
    static bool fill, converted;
    static readonly HashSet<string> ready = new HashSet<string>();
    static readonly Queue<Action> next = new Queue<Action>();
    static bool hooked;

    public static string AppID { get; private set; }
    public static MTGNativeInfo nativeMobInfo;

    /// <summary>For tests only: from now on requests fill, and a shown video ends watched (converted) or skipped.</summary>
    public static void TestFill(bool watched)
    {
        fill = true;
        converted = watched;
    }

    /// <summary>Back to the network as shipped: nothing fills, and no handler is left.</summary>
    public static void TestReset()
    {
        MintegralManager.Clear();
        fill = false;
        ready.Clear();
        next.Clear();
        hooked = false;
    }

    /// <summary>The network answers on the next frame, as the SDK's callbacks arrive later.</summary>
    static void Later(Action a)
    {
        if (!hooked) { Engine.AfterFrame += Pump; hooked = true; }
        next.Enqueue(a);
    }

    static void Pump()
    {
        int n = next.Count;
        for (int i = 0; i < n; i++) next.Dequeue()();
    }

    /// <summary>
    /// The real SDK is initialised with both values; here only the app id is kept and the key is
    /// dropped.
    /// </summary>
    public static void initMTGSDK(string appId, string appKey) => AppID = appId;
    public static void loadRewardedVideoPluginsForAdUnits(string[] ids) { }
    public static void loadInterstitialVideoPluginsForAdUnits(MTGInterstitialVideoInfo[] infos) { }
    public static void loadInterstitialPluginsForAdUnits(MTGInterstitialInfo[] infos) { }
    public static void loadAppWallPluginsForAdUnits(string[] ids) { }
    public static void loadNativePluginsForAdUnits(MTGNativeInfo[] infos) { }

    public static bool isVideoReadyToPlay(string id) => ready.Contains(id);

    public static void requestRewardedVideo(string id) => Later(() =>
    {
        if (!fill) { MintegralManager.RewardedFailed(NoFill); return; }
        ready.Add(id);
        MintegralManager.RewardedLoaded(id);
    });

    public static void showRewardedVideo(string id, string rewardId, string userId) => Later(() =>
    {
        if (!ready.Remove(id)) { MintegralManager.RewardedShownFailed(NoFill); return; }
        // Shown and closed fire together in one frame with no playback time, whereas the real SDK
        // reports the close only after the user leaves the video; converted is whatever the last
        // TestFill call passed.
        MintegralManager.RewardedShown();
        MintegralManager.RewardedClosed(converted);
    });

    public static void requestInterstitialVideoAd(string id) => Later(() =>
    {
        if (!fill) { MintegralManager.IVFailed(NoFill); return; }
        ready.Add(id);
        MintegralManager.IVLoaded(id);
    });

    public static void showInterstitialVideoAd(string id) => Later(() =>
    {
        if (!ready.Remove(id)) { MintegralManager.IVShownFailed(NoFill); return; }
        MintegralManager.IVShown(id);
        MintegralManager.IVDismissed(id);
    });

    public static void requestInterstitialAd(string id) => Later(() =>
    {
        if (!fill) { MintegralManager.IFailed(NoFill); return; }
        ready.Add(id);
        MintegralManager.ILoaded();
    });

    public static void showInterstitialAd(string id) => Later(() =>
    {
        if (!ready.Remove(id)) { MintegralManager.IShownFailed(NoFill); return; }
        MintegralManager.IShown();
        MintegralManager.IDismissed();
    });

    /// <summary>
    /// Real Mintegral opens its app wall here; this one shows nothing and raises no event.
    /// </summary>
    public static void showAppWallAd(string id) { }

    public static void preRequestNativeAd(string id, string fbId, string category, MTGTemplate[] templates) { }

    public static void requestNativeAd(string id) => Later(() =>
    {
        if (!fill) { MintegralManager.NFailed(NoFill); return; }
        // Real native ads carry the advertised app's name, text, call to action and image links;
        // here a single campaign at index 0 comes back, named after the unit id, with empty text
        // and no icon or image links.
        MintegralManager.NLoaded("{\"objects\":[{\"index\":0,\"appName\":\"" + id + "\",\"appDesc\":\"\",\"adCall\":\"\"}]}");
    });

    public static void registerViewNativeAd(string id, float x, float y, float w, float h, int index) => Later(() => MintegralManager.NImpression(id));
    public static void unRegisterViewNativeAd(string id, int index) { }
}
