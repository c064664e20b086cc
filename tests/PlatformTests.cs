/*
 * Drives the game through scenes, clicks, keys and simulated time, then checks on-screen objects,
 * saved JSON and what is printed to standard output, where platform requests such as login, share,
 * review and more games appear as "Platform" lines. Each test starts from the base class's fresh
 * engine and data folder, so first-run popups show unless consent is written first. Tests that set
 * a region or change a static count restore it in a finally block, so later tests are not
 * affected.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The phone platform, ads, consent and More games, with the platform stand-in answering.
/// </summary>
public class PlatformTests : GameTest
{
    /// <summary>
    /// Sets PLATFORM_COUNTRY only while the action runs. The finally block clears it even if the
    /// action throws, so the next test boots without a region.
    /// </summary>
    static void InCountry(string country, Action action)
    {
        Environment.SetEnvironmentVariable("PLATFORM_COUNTRY", country);
        try { action(); }
        finally { Environment.SetEnvironmentVariable("PLATFORM_COUNTRY", null); }
    }

    static GameObject Find(string path) => GameObject.Find(path);

    /// <summary>
    /// Feeds a platform answer straight into the manager's receive handler. Messages are a numeric
    /// type, a bar, then a payload.
    /// </summary>
    static void Receive(string message) => Find("_Managers/AdaptManager").SendMessage("RecvMessage", message);

    [Fact]
    public void FirstEnglishRunAsksAgreementThenReachesTheMenu()
    {
        // With no saved hardwareInfo.json, the intro stops on the agreement popup instead of
        // reaching the menu.
        Load(IntroScene.GetScenePath());
        Run(4.5f);
        Assert.NotNull(Find("UIRoot/MessagePopup/imgPopup/btnYes"));
        Assert.Null(Find("UIRoot/MainView"));

        Click("btnYes");
        Run(4.5f);
        Assert.NotNull(Find("UIRoot/MainView"));
        // Accepting writes the consent flag to disk, which is what lets later runs, and Agree in
        // the base class, skip the popup.
        Assert.Contains("\"isAgreeKr\":true", File.ReadAllText(Path.Combine(DataPath, "Json", "hardwareInfo.json")));
    }

    [Fact]
    public void PendingConsentRoutesThroughTheGdprPagesToTheMenu()
    {
        // Agree comes first so the terms popup is skipped and only the GDPR route is tested. The
        // country must be set while the intro runs, not afterwards.
        InCountry("DE", () =>
        {
            Agree();
            Load(IntroScene.GetScenePath());
            Run(4.5f);
        });
        Assert.NotNull(Find("UIRoot/GdprPopup/firstPage"));
        Assert.Null(Find("UIRoot/GdprPopup/secondPage"));

        Click("btnNext");
        Assert.Null(Find("UIRoot/GdprPopup/firstPage"));
        // The detail button opens an external page, which shows up here only as an OpenURL line in
        // the output.
        Assert.Contains("OpenURL https://", Output(() => Click("btnDetail")));

        Click("btnAgree");
        Run(0.5f);
        Assert.NotNull(Find("UIRoot/MainView"));
        Assert.False(GdprManager.Instance.isGdprPopOn);
    }

    [Fact]
    public void MoreOpensFromMenuAndExitPopupOrIsAskedOfThePlatform()
    {
        Boot();
        // btnMore_l opens the list from the menu, and btnMore opens it from the exit popup that
        // Escape brings up.
        Click("btnMore_l");
        Run(0.5f);
        Assert.Equal("Sample Runner", Find("UIRoot/UISdkMoreGame/Icon1/Title").GetComponent<Text>().text);
        Assert.Contains("OpenURL https://example.com/games/sample-runner", Output(() => Click("Icon1")));
        Click("btnClose");
        Run(0.5f);
        Assert.NotNull(Find("UIRoot/MainView"));

        Key(KeyCode.Escape);
        Click("btnMore");
        Run(0.5f);
        Assert.NotNull(Find("UIRoot/UISdkMoreGame"));

        // With a zero count, More no longer opens the in-game list and asks the platform instead.
        // The saved count is put back in finally so other tests still see the list.
        int count = MoreGames.count;
        MoreGames.count = 0;
        try
        {
            Click("btnClose");
            Run(0.5f);
            Assert.Contains("Platform MOREGAMES", Output(() => Click("btnMore_l")));
            Key(KeyCode.Escape);
            Assert.Contains("Platform MOREGAMES", Output(() => Click("btnMore")));
            Run(0.5f);
            // The exit popup is still up after the platform request.
            Assert.NotNull(Find("UIRoot/ExitGamePopup"));
        }
        finally { MoreGames.count = count; }
    }

    [Fact]
    public void VideoRewardPaysGoldShowsRewardAndRefreshesTheMenu()
    {
        Boot();
        Button video = Find("UIRoot/MainView/imgBg/btnVideoReward").GetComponent<Button>();
        Assert.True(video.interactable);

        Click("btnVideoReward");
        // Boot starts a fresh save at 100 gold, so one rewarded video must leave exactly 100 plus
        // the reward, both in the data and on the menu label.
        Assert.Equal(100 + AdaptManager.VideoRewardGold, MainManager.Instance.GetUserGold());
        Assert.Equal((100 + AdaptManager.VideoRewardGold).ToString(), Find("UIRoot/MainView/imgBg/btnGold/lblGold").GetComponent<Text>().text);
        Assert.Equal(TextManager.Instance.GetText(TextList.REWARD_SUCCESS), Find("UIRoot/RewardPopup/imgPopup/lblTitle").GetComponent<Text>().text);
        Assert.Equal(AdaptManager.VideoRewardGold.ToString(), Find("UIRoot/RewardPopup/imgPopup/lblGold").GetComponent<Text>().text);
        // The button stays usable after a reward is paid.
        Assert.True(video.interactable);
    }

    [Fact]
    public void GameCenterSignsInAndOutShowingTheOtherButtonNextTime()
    {
        Boot();
        Click("btnGameCenter_l");
        Run(0.6f);
        // While signed out, the popup offers only sign-in. After signing in, reopening it offers
        // only sign-out, so the popup reflects the current state each time it opens.
        Assert.Null(Find("UIRoot/GameCenterPopup/imgPopup/btnSignOut"));
        Assert.Contains("Platform LOGIN", Output(() => Click("btnSignIn")));
        Assert.True(MainManager.Instance.signIn);

        Click("btnGameCenter");
        Run(0.6f);
        Click("btnGameCenter_l");
        Run(0.6f);
        Assert.Null(Find("UIRoot/GameCenterPopup/imgPopup/btnSignIn"));
        Click("btnSignOut");
        Assert.False(MainManager.Instance.signIn);
    }

    [Fact]
    public void MenuAndOptionButtonsPrintTheirRequests()
    {
        Boot();
        Assert.Contains("Platform SHARE_LINK", Output(() => Click("btnShare_l")));
        Assert.Contains("Platform LEADERBOARD_VIEW", Output(() => Click("btnLeader_l")));
        Click("btnOption_l");
        Run(0.6f);
        Assert.Contains("Platform REVIEW " + Application.identifier, Output(() => Click("btnReview")));
        // The review request carries the app identifier and the reward request carries the user's
        // uuid. The option popup gets 0.6 seconds to appear first.
        Assert.Contains("Platform REWARD " + MainManager.Instance.uuid, Output(() => Click("btnReward")));
    }

    [Fact]
    public void InterstitialCyclesThreePagesEveryThreeSecondsAndCloses()
    {
        // The first run's daily popup, closed by Boot, shows the interstitial.
        Boot();
        Text title = Find("UIRoot/UISdkInterstitial/lblName").GetComponent<Text>();
        Transform content = Find("UIRoot/UISdkInterstitial/content").transform;
        // Timing starts when Boot closes the daily popup. At 2.5 s the first page sits at x 892,
        // at 3.5 s the second is at 0, three seconds later the third is at -892, and after another
        // three it wraps back to the first.
        Run(2.5f);
        Assert.Equal(("Sample Puzzle", 892f), (title.text, content.localPosition.x));
        Run(1);
        Assert.Equal(("Sample Runner", 0f), (title.text, content.localPosition.x));
        Run(3);
        Assert.Equal(("Sample Racing", -892f), (title.text, content.localPosition.x));
        Run(3);
        Assert.Equal(("Sample Puzzle", 892f), (title.text, content.localPosition.x));

        Run(3);
        Click("btnCloseAd");
        Assert.Null(Find("UIRoot/UISdkInterstitial"));
        // Showing the interstitial again after closing it starts over on the first page rather
        // than where it stopped.
        CytarenSdk.Instance.ShowInterstitial();
        Run(0.5f);
        Assert.Equal(("Sample Puzzle", 892f), (title.text, content.localPosition.x));
    }

    [Fact]
    public void ReceiveIgnoresUnknownAnswersAndUnaskedRewards()
    {
        Boot();
        int gold = MainManager.Instance.GetUserGold();
        // An unknown type 99, an app-name answer and a reward answer nobody asked for must all
        // leave gold unchanged and open no reward popup.
        Receive("99|x");
        Receive((int)Consts.RECVTYPE.APPNAME + "|other");
        Receive((int)Consts.RECVTYPE.ADS_REWARD + "|");
        Assert.Equal(gold, MainManager.Instance.GetUserGold());
        Assert.Null(Find("UIRoot/RewardPopup"));

        // Video ads start ready after Boot, and SetVideoAds(false) turns that off.
        Assert.True(MainManager.Instance.GetReadyVideoAds());
        MainManager.Instance.SetVideoAds(false);
        Assert.False(MainManager.Instance.GetReadyVideoAds());
    }

    [Fact]
    public void ConsentAppliesInTheGdprRegionAndIsKept()
    {
        GdprManager gdpr = GdprManager.Instance;
        // Until a nation is known, the manager is still checking. A country outside the region
        // clears all three flags.
        Assert.True(gdpr.isGdprIpChecking);
        gdpr.SetNation("US");
        Assert.False(gdpr.isGdprIpChecking || gdpr.isGdprPopOn || gdpr.isGDPROptionBtnOn);

        gdpr.SetNation("FR");
        Assert.True(gdpr.isGdprPopOn && gdpr.isGDPROptionBtnOn);
        // Disagreeing keeps the popup pending, while agreeing clears it but keeps the option
        // button on.
        gdpr.setDisAgree();
        Assert.True(gdpr.isGdprPopOn);
        gdpr.setAgree();
        Assert.False(gdpr.isGdprPopOn);
        Assert.True(gdpr.isGDPROptionBtnOn);

        // After a reset the same country no longer asks, so the agreement outlasts the reset.
        Engine.Reset();
        GdprManager.Instance.SetNation("FR");
        Assert.False(GdprManager.Instance.isGdprPopOn);
    }

    [Fact]
    public void RefusingTheGdprOrTheTermsQuitsAndBackClosesThePopup()
    {
        Boot();
        // Escape closes the GDPR popup outright, but disagreeing on its second page asks the
        // engine to quit.
        UIManager.Instance.Show<GdprPopup>();
        Key(KeyCode.Escape);
        Assert.Null(Find("UIRoot/GdprPopup"));
        UIManager.Instance.Show<GdprPopup>();
        Click("btnNext");
        Click("btnDisagree");
        Assert.True(Engine.QuitRequested);

        Engine.Reset();
        // An empty JSON object leaves consent unset, so the intro shows the terms popup again, and
        // No there also quits.
        File.WriteAllText(Path.Combine(DataPath, "Json", "hardwareInfo.json"), "{}");
        Load(IntroScene.GetScenePath());
        Run(4.5f);
        Click("btnNo");
        Assert.True(Engine.QuitRequested);
    }
}
