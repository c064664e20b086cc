/*
 * Drives the start, the main menu and its popups the way the host does, through Boot, Load, Click,
 * Key and the console log captured by Output. Platform calls and scene changes show up as
 * "Platform ..." and "Scene ..." lines in that log. Saved state lives in JSON files under
 * DataPath. Several facts edit those files, then call Engine.Reset and load the main scene again
 * to check what the next start reads. Shown relies on GameObject.Find, which finds only active
 * objects, so a hidden button counts as not shown.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using Consts;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The start, the main menu and its popups, driven as the host drives them.
/// </summary>
public class MenuTests : GameTest
{
    static UIManager UI => UIManager.Instance;

    /// <summary>
    /// Looks up a component by path below the UI root, which also reaches inactive children.
    /// </summary>
    static T Get<T>(string path) => UI.uiRootTransform.Find(path).GetComponent<T>();

    static bool Shown(string path) => GameObject.Find("UIRoot/" + path) != null;

    static AudioSource Bgm => GameObject.Find("_Managers/AudioManager").GetComponent<AudioSource>();

    void Menu()
    {
        Boot();
        Assert.True(UI.IsTopView("MainView"));
    }

    string SavedUser() => File.ReadAllText(Path.Combine(DataPath, "Json", "userInfo.json"));

    [Fact]
    public void StartReachesTheMenuWhichShowsTheSavedStateAndWritesItsFiles()
    {
        // Output captures the console while the menu boots, so the scene and platform calls can be
        // checked.
        string log = Output(Menu);
        Assert.Contains("Scene Scene/Main", log);
        Assert.Contains("Platform HIDEAD", log);
        Assert.Contains("Platform HIDEMIDAD", log);
        Assert.Equal("100", Get<Text>("MainView/imgBg/btnGold/lblGold").text);
        // A new user starts with 100 gold and no stage stars.
        Assert.Equal("0 / 0", Get<Text>("MainView/imgBg/imgStar/lblStar").text);
        Assert.Equal(("Sn20", true), (Bgm.clip.name, Bgm.isPlaying));
        // The video reward button is enabled exactly when ads report ready.
        Assert.Equal(MainManager.Instance.GetReadyVideoAds(), Get<Button>("MainView/imgBg/btnVideoReward").interactable);
        string uuid = File.ReadAllText(Path.Combine(DataPath, "Json", "uuid"));
        // A UUID is created and saved as 36 characters on the first start.
        Assert.Equal(36, uuid.Length);
        Assert.True(File.Exists(Path.Combine(DataPath, "Json", "hardwareInfo.json")));

        // The save is edited directly: gold 250, and stars 3 and 2 on two stages.
        File.WriteAllText(Path.Combine(DataPath, "Json", "userInfo.json"), SavedUser().Replace("\"gold\":100", "\"gold\":250").Replace("\"starList\":[]", "\"starList\":[3,2]"));
        Engine.Reset();
        Load(MainScene.GetScenePath());
        Assert.Equal("250", Get<Text>("MainView/imgBg/btnGold/lblGold").text);
        // Stars are summed over the played stages against three each: 3+2 of 2×3 gives "5 / 6".
        Assert.Equal("5 / 6", Get<Text>("MainView/imgBg/imgStar/lblStar").text);
        Assert.Equal(uuid, MainManager.Instance.uuid);
    }

    [Fact]
    public void IntroEndRoutesByConsentGdprFirstRunAndMore()
    {
        // Each route resets the engine, deletes the user file when a first run is wanted, loads
        // the intro and waits 3.6 seconds for it to move on.
        string Route(bool firstRun, Action before = null)
        {
            Engine.Reset();
            if (firstRun)
                File.Delete(Path.Combine(DataPath, "Json", "userInfo.json"));
            return Output(() =>
            {
                Load(IntroScene.GetScenePath());
                before?.Invoke();
                Run(3.6f);
            });
        }
        // Without consent, the first run goes to the agreement scene.
        Assert.Contains("Scene GameScene/AgreeScene/AgreeScene", Route(true));
        Agree();
        // After consent, a nation set to DE sends the first run to the GDPR scene.
        Assert.Contains("Scene GameScene/GdprManager/GdprScene", Route(true, () => GdprManager.Instance.SetNation("DE")));
        Assert.Contains("Scene Scene/Main", Route(true));
        // A returning user goes to the More scene while MoreGames.count is not zero, and straight
        // to the menu when it is zero.
        Assert.Contains("Scene GameScene/MoreManager/MoreScene", Route(false));
        int count = MoreGames.count;
        MoreGames.count = 0;
        try { Assert.Contains("Scene Scene/Main", Route(false)); }
        finally { MoreGames.count = count; }

        // A Korean system language with no hardware file still reaches the menu.
        Engine.SystemLanguage = SystemLanguage.Korean;
        File.Delete(Path.Combine(DataPath, "Json", "hardwareInfo.json"));
        Assert.Contains("Scene Scene/Main", Route(true));
    }

    [Fact]
    public void ExitPopupOpensByButtonOrBackKeyBlocksTheMenuAndNoClosesIt()
    {
        Menu();
        // Opening the exit popup shows the mid ad, and closing it with No hides the ad again.
        Assert.Contains("Platform SHOWMIDAD", Output(() => Click("btnExit")));
        Assert.True(UI.IsTopView("ExitGamePopup"));
        Assert.Equal("Do you want to quit the game?", Get<Text>("ExitGamePopup/imgPopup/lblText").text);
        Assert.Same(UI.GetView<MainView>(), Get<MainView>("MainView"));
        // The menu behind the popup ignores clicks, so sharing makes no platform call.
        Assert.DoesNotContain("Platform", Output(() => Click("btnShare_l")));

        Assert.Contains("Platform HIDEMIDAD", Output(() => Click("btnNo")));
        Assert.True(UI.IsTopView("MainView"));
        // The back key opens the exit popup and closes it when it is on top.
        Key(KeyCode.Escape);
        Assert.True(UI.IsTopView("ExitGamePopup"));
        Key(KeyCode.Escape);
        Assert.False(Shown("ExitGamePopup"));
        Assert.True(UI.IsTopView("MainView"));
        Key(KeyCode.Escape);
        // The More button of the exit popup loads the More scene.
        Assert.Contains("Scene GameScene/MoreManager/MoreScene", Output(() => Click("btnMore")));
    }

    [Fact]
    public void ExitPopupYesQuitsTheProgram()
    {
        Agree();
        // Runs the program as a separate process so that Application.Quit can end it without
        // ending the xunit process.
        ProcessStartInfo start = new ProcessStartInfo("dotnet", typeof(Program).Assembly.Location)
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
        };
        // The child process uses the same data path, so it sees the consent given above.
        start.Environment["UNITY_PERSISTENT_DATA_PATH"] = DataPath;
        using Process host = Process.Start(start);
        // Waits out the intro, dismisses the daily popup, then confirms the exit and dumps the
        // screen.
        host.StandardInput.Write("wait 4\nclick btnYes2\nclick btnExit\nclick btnYes\nwait 1\nscreen\n");
        host.StandardInput.Close();
        string output = host.StandardOutput.ReadToEnd();
        // Waits 30 seconds at most for the process to exit.
        Assert.True(host.WaitForExit(30000));
        Assert.Contains("Application.Quit", output);
        // After the quit, the screen dump holds no UI.
        Assert.DoesNotContain("UIRoot", output);
    }

    [Fact]
    public void GameCenterSlidesLockedInAndOutAndTakesTheBackKeyAlone()
    {
        Menu();
        Click("btnGameCenter_l");
        GameCenterPopup popup = UI.GetView<GameCenterPopup>();
        Transform panel = popup.transform.Find("imgPopup");
        // While sliding in, the popup is locked and ignores its buttons.
        Assert.True(popup.lockButton);
        Assert.DoesNotContain("Platform", Output(() => Click("btnMulti")));
        Run(0.6f);
        // After 0.6 seconds the panel rests at x -350 and accepts clicks.
        Assert.Equal(-350f, panel.localPosition.x, 3);
        Assert.False(popup.lockButton);
        Assert.True(Shown("GameCenterPopup/imgPopup/btnSignIn"));
        Assert.False(Shown("GameCenterPopup/imgPopup/btnSignOut"));
        string log = Output(() => { Click("btnMulti"); Click("btnAchieve"); Click("btnLeader"); });
        Assert.Contains("Platform GAME_MULTIGAME", log);
        Assert.Contains("Platform ACHIEVEMENTS_VIEW", log);
        Assert.Contains("Platform LEADERBOARD_VIEW", log);

        // The back key is taken by the popup alone: it slides out to -912 and closes without
        // opening the exit popup.
        Key(KeyCode.Escape);
        Assert.True(popup.lockButton);
        Run(0.6f);
        Assert.Equal(-912f, panel.localPosition.x, 3);
        Assert.False(Shown("GameCenterPopup"));
        Assert.False(Shown("ExitGamePopup"));
        Assert.True(UI.IsTopView("MainView"));

        Click("btnGameCenter_l");
        // Opening the popup again reuses the same instance.
        Assert.Same(popup, UI.GetView<GameCenterPopup>());
        Run(0.6f);
        // A click on the background also slides the popup out.
        Click("btnBg");
        Run(0.6f);
        Assert.True(UI.IsTopView("MainView"));
    }

    [Fact]
    public void OptionsShowTheirLabelsAndSaveTheSoundSettingsForTheNextRun()
    {
        Menu();
        Click("btnOption_l");
        Run(0.6f);
        Assert.Equal(Application.version, Get<Text>("GameOptionPopup/imgPopup/lblVersion").text);
        Assert.Equal(MainManager.Instance.uuid, Get<Text>("GameOptionPopup/imgPopup/btnReward/lblReward").text);
        Assert.Equal(TextManager.Instance.GetText(TextList.SOUND_LIC), Get<Text>("GameOptionPopup/imgPopup/lblSoundLic").text);
        // Exactly one of the Facebook and YouTube buttons shows, chosen by GetSocialMedia.
        Assert.Equal(MainManager.Instance.GetSocialMedia() == 1, Shown("GameOptionPopup/imgPopup/btnFacebook"));
        Assert.Equal(MainManager.Instance.GetSocialMedia() == 0, Shown("GameOptionPopup/imgPopup/btnYoutube"));
        Assert.False(Shown("GameOptionPopup/imgPopup/btnGdpr"));
        string log = Output(() => { Click("btnHelp"); Click("btnShare"); });
        Assert.Contains("Platform HELP", log);
        Assert.Contains("Platform SHARE_LINK", log);

        // BGM off and effects off. Turning effects back on plays Sn5 as feedback, and then they
        // are turned off again.
        Click("btnBgm");
        Click("btnEff");
        Assert.False(Bgm.isPlaying);
        Click("btnEff");
        Assert.True(AudioManager.Instance.IsPlayingSFX("Sounds/SFX/Sn5"));
        Click("btnEff");
        Click("btnGameOption");
        Run(0.6f);
        Assert.True(UI.IsTopView("MainView"));

        Engine.Reset();
        Load(MainScene.GetScenePath());
        // After a restart both sounds stay off and the toggles load as off, so the settings were
        // saved.
        Assert.False(Bgm.isPlaying);
        Click("btnOption_l");
        Run(0.6f);
        Assert.False(AudioManager.Instance.IsPlayingSFX("Sounds/SFX/Sn5"));
        Assert.False(Get<Toggle>("GameOptionPopup/imgPopup/btnBgm").isOn);
        Assert.False(Get<Toggle>("GameOptionPopup/imgPopup/btnEff").isOn);
        Click("btnBgm");
        Assert.True(Bgm.isPlaying);
    }

    [Fact]
    public void MessageRewardAndLoadingPopupsFollowTheirOptions()
    {
        Menu();
        List<string> calls = new List<string>();
        // An OK popup shows only btnYes2 and calls its "ok" action.
        UI.Show<MessagePopup>(new Dictionary<string, object> { { "type", MessagePopupType.MP_TYPE_OK }, { "msg", "hello" }, { "ok", new LambdaFunc(() => calls.Add("ok")) } });
        Assert.Equal("hello", Get<Text>("MessagePopup/imgPopup/lblText").text);
        Assert.False(Shown("MessagePopup/imgPopup/btnYes") || Shown("MessagePopup/imgPopup/btnNo"));
        Click("btnYes2");
        Dictionary<string, object> yesNo = new Dictionary<string, object> { { "type", MessagePopupType.MP_TYPE_YESNO }, { "yes", new LambdaFunc(() => calls.Add("yes")) }, { "no", new LambdaFunc(() => calls.Add("no")) } };
        UI.Show<MessagePopup>(yesNo);
        Assert.False(Shown("MessagePopup/imgPopup/btnYes2"));
        // The back key on a yes/no popup calls the "no" action.
        Key(KeyCode.Escape);
        UI.Show<MessagePopup>(yesNo);
        Click("btnYes");
        UI.Show<RewardPopup>(new Dictionary<string, object> { { "title", "Done" }, { "gold", 30 }, { "ok", new LambdaFunc(() => calls.Add("reward")) } });
        Assert.Equal(("Done", "30"), (Get<Text>("RewardPopup/imgPopup/lblTitle").text, Get<Text>("RewardPopup/imgPopup/lblGold").text));
        // The back key on the reward popup calls its "ok" action, which gives the order ok, no,
        // yes, reward.
        Key(KeyCode.Escape);
        Assert.Equal(new[] { "ok", "no", "yes", "reward" }, calls);
        Assert.True(UI.IsTopView("MainView"));

        // Even with time stopped, the loading popup's tire keeps turning.
        Time.timeScale = 0;
        UI.Show<LoadingPopup>();
        Run(0.5f);
        Assert.Equal(270f, Get<Transform>("LoadingPopup/imgTire1").localEulerAngles.z, 1);
        SceneLoader.Instance.SceneLoad(MainScene.GetScenePath(), 7, GameMode.GM_CHALLENGE);
        // The loading popup stays on top until the next frame, when the scene load completes and
        // the requested stage and mode are stored.
        Assert.True(UI.IsTopView("LoadingPopup"));
        Engine.Frame();
        Assert.True(UI.IsTopView("MainView"));
        Assert.Equal((7, GameMode.GM_CHALLENGE), (SceneLoader.Instance.stageNumber, SceneLoader.Instance.gameMode));
    }

    [Fact]
    public void DailyPopupComesOnceADayAndGrantsNothing()
    {
        Agree();
        Load(IntroScene.GetScenePath());
        // 4.5 seconds past the intro, the daily popup covers the menu and blocks its buttons.
        Run(4.5f);
        Assert.True(UI.IsTopView("EveryDayPopup"));
        Assert.DoesNotContain("Platform", Output(() => Click("btnShare_l")));
        Click("btnYes2");
        // Confirming the popup leaves gold at 100 and saves the access time.
        Assert.Equal(100, MainManager.Instance.GetUserGold());
        long stamp = MainManager.Instance.GetUserInfo().lastAccessTimeReward;
        Assert.Contains("\"lastAccessTimeReward\":" + stamp, SavedUser());

        Engine.Reset();
        Load(MainScene.GetScenePath());
        // A second start on the same day shows no daily popup.
        Assert.True(UI.IsTopView("MainView"));

        // Moving the saved time back by 86400 seconds, one day, brings the popup back.
        File.WriteAllText(Path.Combine(DataPath, "Json", "userInfo.json"), SavedUser().Replace(stamp.ToString(), (stamp - 86400).ToString()));
        Engine.Reset();
        Load(MainScene.GetScenePath());
        Assert.True(UI.IsTopView("EveryDayPopup"));
    }

    [Fact]
    public void DebugKeysSetTheGhostOnlyInRecordModeAndQPrintsAUuid()
    {
        Menu();
        try
        {
            MetaInfo.debugRecord = true;
            // In record mode a number key picks the ghost index and the back quote resets it to
            // -1; outside record mode the keys change nothing.
            Key(KeyCode.Alpha3);
            Assert.Equal(3, MetaInfo.multiGhostIndex);
            Key(KeyCode.BackQuote);
            Assert.Equal(-1, MetaInfo.multiGhostIndex);
            MetaInfo.debugRecord = false;
            Key(KeyCode.Alpha5);
            Assert.Equal(-1, MetaInfo.multiGhostIndex);
        }
        finally { MetaInfo.debugRecord = false; MetaInfo.multiGhostIndex = -1; }

        string[] lines = Output(() => Key(KeyCode.Q)).Split('\n');
        // Q prints a new UUID in lowercase hex with dashes.
        Assert.Matches("^Create UUID : [0-9a-f-]{36}$", lines[0].Trim());
        // The 14-character prefix plus 24 makes 38, so the second line repeats only the last 12
        // characters of the UUID.
        Assert.Equal("Create uuid : " + lines[0].Trim().Substring(38), lines[1].Trim());
    }

    [Fact]
    public void ViewsDestroyedByOthersLeaveTheStack()
    {
        Menu();
        UI.Show<ExitGamePopup>();
        // The views are destroyed behind UIManager's back, and the stack still drops them.
        while (UI.uiRootTransform.childCount > 0)
            UnityEngine.Object.DestroyImmediate(UI.uiRootTransform.GetChild(0).gameObject);
        Assert.False(UI.IsTopView("ExitGamePopup") || UI.IsTopView("MainView"));
        Assert.Null(UI.GetView<MainView>());
        // The back key with an empty view stack must pass without an error.
        Key(KeyCode.Escape);
    }
}
