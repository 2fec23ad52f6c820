/*
 * Drives AdVedioCallBack through the stubbed ad SDK and engine. Each test first clears saved prefs
 * and any shown icon, then captures Debug.Log output in a StringWriter and builds a fresh
 * component. Tests fake touches and timed frames, then check the icon, the ad position, the log
 * and the rewards that follow. WatchVideo stands for one video watched to the end: a touch at the
 * screen's centre, a short frame, then the success result.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// The game keeps its state in statics: one class, so that the tests run one after another.
public class AdVedioCallBackTests
{
    private readonly StringWriter log = new StringWriter();
    private readonly AdVedioCallBack ad;
    private readonly Adunion4Unity sdk = Adunion4Unity.Instance;

    public AdVedioCallBackTests()
    {
        PlayerPrefs.DeleteAll();
        // Adunion4Unity is one shared instance, so an icon left by an earlier test would otherwise
        // still count as shown.
        sdk.HiddenVideoIcon();
        // The output is redirected before AddComponent, so anything logged during Awake is also
        // captured.
        Console.SetOut(log);
        ad = new GameObject("AdVedioCallBack").AddComponent<AdVedioCallBack>();
    }

    private void WatchVideo()
    {
        sdk.Touch(640, 360);
        MonoBehaviour.RunFrame(0.02f);
        ad.handleResult("1");
    }

    [Fact]
    public void AwakeMakesTheComponentTheInstance()
    {
        Assert.Same(ad, AdVedioCallBack.Instance);
    }

    [Fact]
    public void ShowDelayFullScreenShowsTheAdOfThatNumber()
    {
        ad.ShowDelayFullScreen("7");
        Assert.Contains("full-screen ad 7", log.ToString());
    }

    [Fact]
    public void ShowDelayIconShowsTheIconOfItsType()
    {
        ad.ShowDelayIcon(AdVedioCallBack.IconType.goldCoins);
        Assert.Equal("goldCoins_icon", sdk.curIconName);
        Assert.Equal("31", sdk.curAdPosition);
    }

    [Fact]
    public void RepairIconShowsAfterTwoSecondsUnlessCancelled()
    {
        ad.ShowDelayIcon(AdVedioCallBack.IconType.repairPlane);
        // The frames of 1.5 and 0.5 seconds add up to two. RunFrame resumes a waiting routine once
        // its remaining wait reaches zero or below, so the icon appears only after the second
        // frame.
        MonoBehaviour.RunFrame(1.5f);
        Assert.Null(sdk.curIconName);
        MonoBehaviour.RunFrame(0.5f);
        Assert.Equal("repair_icon", sdk.curIconName);

        sdk.HiddenVideoIcon();
        ad.ShowDelayIcon(AdVedioCallBack.IconType.repairPlane);
        ad.CancelShowDelayIcon();
        MonoBehaviour.RunFrame(3f);
        Assert.Null(sdk.curIconName);
    }

    [Fact]
    public void TouchesPlayTheIconsVideoOrHideAPop()
    {
        ad.ShowDelayIcon(AdVedioCallBack.IconType.silverCoins);
        // The point (256, 108) is 20% and 15% of the 1280x720 screen, the percent units that
        // ShowVideoIcon converts to pixels.
        sdk.Touch(256, 108);
        MonoBehaviour.RunFrame(0.02f);
        Assert.Contains("play video ad at ad position 25", log.ToString());

        // A miss far from an icon leaves it shown. The same kind of miss on the pop below hides
        // the pop and plays no video.
        sdk.Touch(1200, 700);
        MonoBehaviour.RunFrame(0.02f);
        Assert.Equal("silverCoins_icon", sdk.curIconName);

        ad.ShowDelayIcon(AdVedioCallBack.IconType.quintupleReward);
        sdk.Touch(10, 10);
        MonoBehaviour.RunFrame(0.02f);
        Assert.Null(sdk.curIconName);
        Assert.DoesNotContain("play video ad at ad position 21", log.ToString());
    }

    [Fact]
    public void OnlyAVideoWatchedToTheEndPaysTheReward()
    {
        int paid = 0;
        ad.SetCallback(() => paid++);
        // Neither "0" nor an empty result counts as a finished video.
        ad.handleResult("0");
        ad.handleResult("");
        Assert.Equal(0, paid);
        ad.handleResult("1");
        Assert.Equal(1, paid);
    }

    [Fact]
    public void FreePlanesAreWonByWatchingVideos()
    {
        // Player's statics survive between tests and PlayerPrefs.DeleteAll leaves them alone, so
        // the count is read first and checked relative to that.
        int structures = Player.structures[0];
        ad.ShowDelayIcon(AdVedioCallBack.IconType.getPlanePop);
        Assert.Equal("freePlane000_pop", sdk.curIconName);
        WatchVideo();
        // AddPlayerPlane appends, so the newest plane is the last one in the list.
        PlayerPlane plane = Player.playerPlanes[Player.playerPlanes.Count - 1];
        Assert.Equal("Ef__Spitfire_V", plane.prefabID);
        Assert.Equal(100, plane.colorID);
        Assert.Empty(plane.pilots);
        Assert.Empty(plane.upgrades);
        Assert.Equal(100, plane.hp);
        Assert.Equal(structures + 1, Player.structures[0]);
        Assert.Contains("Get Ef__Spitfire_V !", log.ToString());

        ad.ShowDelayIcon(AdVedioCallBack.IconType.getPlanePop);
        Assert.Equal("freePlane010_pop", sdk.curIconName);
        WatchVideo();
        Assert.Equal("freePlane011_pop", sdk.curIconName);

        ad.ShowDelayIcon(AdVedioCallBack.IconType.getPlaneIcon);
        Assert.Equal("29", sdk.curAdPosition);
        WatchVideo();
        Assert.Equal("freePlane012_icon", sdk.curIconName);
        WatchVideo();
        Assert.Equal("Ef__Meteor", Player.playerPlanes[Player.playerPlanes.Count - 1].prefabID);
    }
}
