using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine stand-in is one global world, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty engine with its own data folder, in English, with the host's
/// scenes registered, and drives the game as the host does.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly string DataPath;

    protected GameTest()
    {
        Engine.Reset();
        DataPath = Path.Combine(Path.GetTempPath(), "parking-test-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Path.Combine(DataPath, "Json"));
        Engine.DataPath = DataPath;
        Engine.SystemLanguage = SystemLanguage.English;
        Program.RegisterScenes();
    }

    public void Dispose()
    {
        Engine.Reset();
        Directory.Delete(DataPath, true);
    }

    protected static void Run(float seconds) => Engine.Run(seconds);

    /// <summary>
    /// What the game prints to standard output while the action runs.
    /// </summary>
    protected static string Output(Action action)
    {
        TextWriter old = Console.Out;
        StringWriter text = new StringWriter();
        Console.SetOut(text);
        try { action(); }
        finally { Console.SetOut(old); }
        return text.ToString();
    }

    protected static void Click(string name)
    {
        Assert.True(Program.Click(name), "no active button or toggle named " + name);
        Engine.Frame();
    }

    protected static void Key(KeyCode key)
    {
        Engine.HoldKey(key);
        Engine.Frame();
    }

    protected static string ScreenText() => Program.ScreenText();

    protected static void Load(string scenePath)
    {
        SceneManager.LoadScene(scenePath);
        Engine.Frame();
    }

    /// <summary>
    /// Records the player's consent as a previous run would have, so the intro goes on to the menu.
    /// </summary>
    protected void Agree()
    {
        File.WriteAllText(Path.Combine(DataPath, "Json", "hardwareInfo.json"), "{\"isAgreeKr\":true}");
    }

    /// <summary>
    /// Starts the game as the host does, with consent recorded, runs past the intro and closes the
    /// daily reward that a first run shows over the menu.
    /// </summary>
    protected void Boot()
    {
        Agree();
        Load(IntroScene.GetScenePath());
        Run(4.5f);
        if (UIManager.Instance.IsTopView(EveryDayPopup.GetViewName()))
            Click("btnYes2");
    }
}
