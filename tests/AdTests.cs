/*
 * Runs the ad manager's units through a started app and checks what they report. Each test starts
 * a Player, takes the ADMgr it built, and moves the manager forward one whole frame at a time so
 * its loads, retries, timeouts and results happen in order. Mintegral.TestFill decides whether
 * loads succeed. Units send their results to OnResult, where a list collects them, so the tests
 * check the order of Success and Fail values and check CanPlay.
 */
using System.Collections.Generic;
using PrireLor.AD;
using UnityEngine;
using Xunit;

public class AdTests
{
    /// <summary>
    /// The results list is empty and no unit adds to it until a test subscribes its Add method to
    /// OnResult.
    /// </summary>
    static (ADMgr ads, List<ADBase.Result> results) Start(Player player)
    {
        var app = player.Start();
        return (app.ADMgr, new List<ADBase.Result>());
    }

    /// <summary>FenraTra's Update pumps the ads each frame.</summary>
    static void Frames(ADMgr ads, int n) => Player.Run(n);

    [Fact]
    public void EachUnitTakesAFreeConfigEntryAndItsUnloadFreesIt()
    {
        using var player = new Player();
        var (ads, _) = Start(player);
        var first = (ADRewardedVideo_Mintegral)ads.CreatRewardedVideo();
        var second = (ADRewardedVideo_Mintegral)ads.CreatRewardedVideo();
        // Two live units must hold different ad unit ids. After the first is unloaded and two
        // frames pass, the next unit gets that id back.
        Assert.NotEqual(first.adUnitId, second.adUnitId);
        first.Unload();
        Frames(ads, 2);
        Assert.Equal(first.adUnitId, ((ADRewardedVideo_Mintegral)ads.CreatRewardedVideo()).adUnitId);
    }

    [Fact]
    public void UnfilledRewardedVideoFailsAfterItsTimeout()
    {
        using var player = new Player();
        var (ads, results) = Start(player);
        var video = ads.CreatRewardedVideo();
        video.OnResult += results.Add;
        Frames(ads, 10);
        Assert.False(video.CanPlay);
        // A play on a unit that never filled must wait for its timeout. Nothing is reported by 490
        // frames after Play, and exactly one Fail is reported by 510 frames.
        video.Play();
        Frames(ads, 490);
        Assert.Empty(results);
        Frames(ads, 20);
        Assert.Equal(new[] { ADBase.Result.Fail }, results);
    }

    [Fact]
    public void FailedLoadsRetryAfterTheirDelayAndOnlyTheUnitThatLoadedIsReady()
    {
        using var player = new Player();
        var (ads, _) = Start(player);
        var units = new ADBase[] { ads.CreatRewardedVideo(), ads.CreatInterstitialVideo(), ads.CreatInterstitial(), ads.CreatNative() };
        Frames(ads, 3);
        // The four older units failed their first loads. With fill now on, a new unit loads within
        // 10 frames while the old ones wait out their retry delays. Three are ready by frame 163
        // after this point, and the rewarded video is ready only later, by frame 263.
        Mintegral.TestFill(true);
        var other = ads.CreatRewardedVideo();
        Frames(ads, 10);
        Assert.True(other.CanPlay);
        Assert.All(units, u => Assert.False(u.CanPlay));
        Frames(ads, 150);
        Assert.All(units[1..], u => Assert.True(u.CanPlay));
        Assert.False(units[0].CanPlay);
        Frames(ads, 100);
        Assert.True(units[0].CanPlay);
    }

    [Fact]
    public void FilledRewardedVideoPlaysOnceLoadedAndReportsWatchedOrSkipped()
    {
        using var player = new Player();
        var (ads, results) = Start(player);
        Mintegral.TestFill(true);
        var video = ads.CreatRewardedVideo();
        video.OnResult += results.Add;
        // A play requested before the load finishes is held and reports Success once the fill
        // arrives.
        video.Play();
        Assert.False(video.CanPlay);
        Frames(ads, 5);
        Assert.Equal(new[] { ADBase.Result.Success }, results);

        // With fill off the unit still reloads to CanPlay, but playing it then reports Fail.
        Mintegral.TestFill(false);
        Frames(ads, 5);
        Assert.True(video.CanPlay);
        video.Play();
        Frames(ads, 5);
        Assert.Equal(new[] { ADBase.Result.Success, ADBase.Result.Fail }, results);

        video.Unload();
        Frames(ads, 5);
        // After Unload, a direct show call must not reach this unit's OnResult.
        Mintegral.showRewardedVideo("rv-1", "", "");
        Frames(ads, 5);
        Assert.Equal(2, results.Count);
    }

    [Fact]
    public void InterstitialsAndNativeReportAsTheirCodeSetsOut()
    {
        using var player = new Player();
        var (ads, results) = Start(player);
        Mintegral.TestFill(true);
        var units = new ADBase[] { ads.CreatInterstitialVideo(), ads.CreatInterstitial(), ads.CreatNative() };
        foreach (var u in units) u.OnResult += results.Add;
        foreach (var u in units) u.Play();
        Frames(ads, 10);
        Assert.Equal(new[] { ADBase.Result.Success, ADBase.Result.Success, ADBase.Result.Success }, results);

        var wall = ads.CreatAppWall();
        // Only one app wall can exist at a time. A second request gives null until the first is
        // unloaded and two frames pass.
        Assert.Null(ads.CreatAppWall());
        wall.Unload();
        Frames(ads, 2);
        Assert.NotNull(ads.CreatAppWall());
    }
}
