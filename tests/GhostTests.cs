/*
 * Covers the ghost replay, recording a run under MetaInfo.debugRecord, and the stage tutorials
 * that GameView starts. Play loads the game scene in a given mode and advances a single frame. The
 * later steps drive time with Run and read back the ghost's transform, the saved record file, or
 * the time scale and top view. The last fact sets up a GhostObject with its own RecordCar and
 * drives SetAnimation directly to check the frame-by-frame return values.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Consts;
using UnityEngine;
using Xunit;

/// <summary>
/// The ghost replay, the recording of a run and the tutorials, as GameView starts them.
/// </summary>
public class GhostTests : GameTest
{
    static GameView View => UIManager.Instance.GetView<GameView>();

    void Play(GameMode mode)
    {
        Boot();
        // Only one frame passes, so any tutorial popup that GameView opens is still on top.
        SceneLoader.Instance.SceneLoad(GameScene.GetScenePath(), 0, mode);
        Engine.Frame();
    }

    [Fact]
    public void AChallengeGhostDrivesARecordedRunToItsClearOrOver()
    {
        Play(GameMode.GM_CHALLENGE);
        GhostObject ghost = GameObject.Find("Ghost").GetComponent<GhostObject>();
        RecordCar record = ghost.GetRecordCar();
        // A challenge ghost brings a recorded run of at least 30 samples.
        Assert.True(record.listPosition.Count >= 30);
        Run(0.3f);
        // After 0.3 seconds the ghost stands on sample 18.
        Assert.Equal(record.listPosition[18], ghost.transform.position);
        // Depending on whether the record has a clear frame, the ghost logs "Ghost clear" or
        // "Ghost over" and is then destroyed.
        Assert.Contains(record.gameClearFrame != -1 ? "Ghost clear" : "Ghost over", Output(() => Run(2)));
        Assert.True(ghost == null);
    }

    [Fact]
    public void ARunIsRecordedWhileDebugRecordIsSetAndSavedWhenItEnds()
    {
        // The flag is reset in finally so that a failure does not leave recording on for other
        // facts.
        MetaInfo.debugRecord = true;
        try
        {
            Play(GameMode.GM_STAGE);
            // Six seconds covers the stage tutorial, which holds time at 0 until it ends.
            Run(6);
            Transform car = GameObject.Find("PlayerCar").transform;
            for (int f = 0; f < 3; f++)
            {
                // The car is placed at z 0, 1.25 and 2.5 on three frames, which are stored times
                // ten as 0, 12 and 25.
                car.position = new Vector3(0, 0, f * 1.25f);
                Engine.Frame();
            }
            for (int i = 0; i < 4; i++)
                View.AddCrashCount(Vector3.zero);
        }
        finally { MetaInfo.debugRecord = false; }
        RecordCar record = JsonUtility.FromJson<RecordCar>(File.ReadAllText(Path.Combine(DataPath, "Json/recordData/1_0.json")));
        Assert.Equal((-1, 0), (record.gameClearFrame, record.carIndex));
        // A lost run has no clear frame, and its over frame equals the number of samples.
        Assert.Equal(record.length, record.gameOverFrame);
        Assert.Equal(new Vector3(0, 0, 25), record.listPosition[record.length - 1]);
        Assert.Equal(new Vector3(0, 0, 12), record.listPosition[record.length - 2]);
    }

    [Fact]
    public void EachTutorialStageStopsTimeUntilItCallsBack()
    {
        Play(GameMode.GM_STAGE);
        Assert.True(UIManager.Instance.IsTopView("TutorialPopup"));
        Assert.Equal(0f, Time.timeScale);
        // Stage 1's tutorial keeps time at 0 for more than 5.3 seconds, then lets the game run
        // before 5.5 seconds.
        Run(5.3f);
        Assert.Equal(0f, Time.timeScale);
        Run(0.2f);
        Assert.Equal((1f, true), (Time.timeScale, UIManager.Instance.IsTopView("GameView")));

        foreach (int stage in new[] { 2, 3, 4 })
        {
            // Initialize and SetChild2 restart the tutorial step for each stage number without
            // reloading the scene.
            View.Initialize(new Dictionary<string, object> { { "gameMode", GameMode.GM_STAGE }, { "stageNumber", stage } });
            View.SetChild2();
            if (stage == 3)
            {
                // Stage 3 points its hand image at the handle button and stops time for between
                // 2.1 and 2.3 seconds.
                Assert.Equal(View.transform.Find("btnHand").localPosition, GameObject.Find("TutorialPopup/imgHandle").transform.localPosition);
                Run(2.1f);
                Assert.Equal(0f, Time.timeScale);
                Run(0.2f);
            }
            // Stages 2 and 4 do not stop time.
            Assert.Equal(1f, Time.timeScale);
            Engine.Frame();
            // Each tutorial popup is gone one frame after it calls back.
            Assert.Null(GameObject.Find("TutorialPopup"));
        }
    }

    [Fact]
    public void GhostAnimationReportsClearBeforeOverAndHoldsTheLastFrame()
    {
        GhostObject ghost = new GameObject("Ghost").AddComponent<GhostObject>();
        RecordCar record = new RecordCar { gameOverFrame = 3, gameClearFrame = 4 };
        // Two samples, with the over frame at 3 and the clear frame at 4, both past the last
        // sample.
        record.SetData(new List<Vector3> { new Vector3(0, 0, 1), new Vector3(0, 0, 2) }, new List<Vector3> { Vector3.zero, new Vector3(0, 90, 0) });
        ghost.SetRecordCar(record);
        ghost.SetCar(1);
        Assert.NotNull(ghost.transform.Find("Car_02(Clone)"));
        // SetAnimation returns 1 while the frame has a sample, and the move takes effect on the
        // next frame.
        Assert.Equal(1, ghost.SetAnimation(1, 1f / 60));
        Engine.Frame();
        Assert.Equal(new Vector3(0, 0, 2), ghost.transform.position);
        Assert.Equal(90f, ghost.transform.eulerAngles.y, 3);
        // A move still playing is completed before the next one starts.
        ghost.SetAnimation(0, 1f);
        // Starting frame 1 first completes the move still running to frame 0, so the ghost is at
        // (0,0,1) at that point.
        Assert.Equal(1, ghost.SetAnimation(1, 1f));
        Assert.Equal(new Vector3(0, 0, 1), ghost.transform.position);
        // Frame 2 is past the samples but before the over frame, and returns 0.
        Assert.Equal(0, ghost.SetAnimation(2, 1f / 60));
        // Frame 3 returns 3. Frame 4, and every later frame such as 9, returns 2.
        Assert.Equal((3, 2, 2), (ghost.SetAnimation(3, 0), ghost.SetAnimation(4, 0), ghost.SetAnimation(9, 0)));

        ghost.SetRecordCar(new RecordCar());
        // With no samples, even frame 0 is out of range and throws.
        Assert.Throws<ArgumentOutOfRangeException>(() => ghost.SetAnimation(0, 0));
    }
}
