/*
 * Plays the game scene end to end: a challenge run loaded as the menu loads it, the pause popup,
 * the lever, pedals, handle and camera controls, and crashes, items and missions. Collisions and
 * triggers are delivered with SendMessage, the way physics would deliver them. Play boots the
 * program and loads stage 0 in challenge mode. The helpers then press the UI controls through
 * their pointer handlers, move the car, or place item and mission prefabs under GameRoot. Run and
 * Engine.Frame move time forward so that deferred destroys, coroutines and timed popups take
 * effect.
 */
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

/// <summary>
/// The game scene: the run from the menu, the pause popup, the car's controls, and
/// crashes, items and missions delivered as physics would deliver them.
/// </summary>
public class GameTests : GameTest
{
    static GameView View => UIManager.Instance.GetView<GameView>();
    static GameObject Car => GameObject.Find("PlayerCar");
    static Transform Root => GameObject.Find("GameRoot").transform;
    static Transform Missions => Root.Find("MissionObject");
    /// <summary>
    /// Reads the text of a named label under GameView, such as lblMission, lblCrash or lblGold.
    /// </summary>
    static string Label(string name) => GameObject.Find("GameView/" + name).GetComponent<UnityEngine.UI.Text>().text;

    // Starts a challenge run as the menu's Challenge button does.
    void Play()
    {
        Boot();
        // Stage 0 in challenge mode, the same call the menu's Challenge button makes; half a
        // second gives the load time to finish.
        SceneLoader.Instance.SceneLoad(GameScene.GetScenePath(), 0, GameMode.GM_CHALLENGE);
        Run(0.5f);
    }

    /// <summary>
    /// Converts a point local to the control into the world position that the pointer handlers
    /// read.
    /// </summary>
    static PointerEventData At(Transform t, Vector3 local) => new PointerEventData(EventSystem.current) { position = t.TransformPoint(local) };

    static void Gear(int gear)
    {
        GearButton lever = GameObject.Find("btnGear").GetComponent<GearButton>();
        // The lever positions sit at x 29 and y -96, -32, 32 and 96. Below, index 0 drives
        // forward, 2 reverses and 3 is P.
        PointerEventData e = At(lever.transform, new Vector3(29, new[] { -96, -32, 32, 96 }[gear], 0));
        lever.OnPointerDown(e);
        lever.OnPointerUp(e);
    }

    /// <summary>
    /// The new GameObject's name is what the car checks. The contact point (1,0,2) is where the
    /// crash particle appears.
    /// </summary>
    static void Hit(string name) => Car.SendMessage("OnCollisionEnter", new Collision(new GameObject(name), new Vector3(1, 0, 2), Vector3.up));

    // Wears the crash immunity off: the car moves 31 units in one physics step.
    static void Drive()
    {
        // Moving 31 units in one step is enough to wear off the immunity. The velocity is cleared
        // afterwards so the car does not keep moving.
        Car.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 31);
        Engine.Frame();
        Car.GetComponent<Rigidbody>().velocity = Vector3.zero;
    }

    // The first n corner colliders of the car enter the trigger.
    static void Enter(GameObject trigger, int n = 1)
    {
        // The children of Car_Collider are the corner colliders, and the parking area counts how
        // many of them are inside.
        Transform colliders = Car.transform.GetChild(0).Find("Car_Collider");
        for (int i = 0; i < n; i++)
            trigger.SendMessage("OnTriggerEnter", colliders.GetChild(i).GetComponent<Collider>());
    }

    static GameObject Place(string group, string prefab)
    {
        GameObject obj = Object.Instantiate(Resources.Load<GameObject>("Prefabs/Ingame/" + group + "/" + prefab), Root.Find(group));
        // One frame lets the placed prefab run its Start before a trigger is sent to it.
        Engine.Frame();
        return obj;
    }

    // Parks in the scene's parking area and puts the lever in P.
    static void Park()
    {
        Gear(0);
        // All four corners have to be inside before gear P counts as parked.
        Enter(Missions.GetChild(0).gameObject, 4);
        Gear(3);
        Engine.Frame();
    }

    [Fact]
    public void ChallengeFromTheMenuBuildsTheLevelAndShowsGameView()
    {
        Boot();
        // Up to three Escape presses close any popups that the start stacks over the menu.
        for (int i = 0; i < 3 && !UIManager.Instance.IsTopView("MainView"); i++)
            Key(KeyCode.Escape);
        Click("btnChallenge_r");
        Run(0.5f);
        Assert.Contains("GameView", ScreenText());
        Assert.Equal(GameMode.GM_CHALLENGE, Root.GetComponent<GameController>().gameMode);
        // A fresh run shows mission "1", "0 / 3" crashes and no gold.
        Assert.Equal(("1", "0 / 3", "0"), (Label("lblMission"), Label("lblCrash"), Label("lblGold")));
        Assert.Equal(Root.Find("Player"), Car.transform.parent);
        Assert.NotNull(Car.transform.GetChild(0).Find("Car_01(Clone)/Wheel_Rear_R"));
        Assert.NotNull(GameObject.Find("MainCamera").GetComponent<CameraTraking>());
        // The parking pointer stays hidden until the car is fully inside the area.
        Assert.False(GameObject.Find("GameView/imgPointer").GetComponent<Canvas>().enabled);
    }

    [Fact]
    public void PauseStopsTimeAndContinuesRetriesOrExitsAfterConfirming()
    {
        Play();
        Click("btnPause");
        // Pausing stops time completely, and Yes (continue) restores a time scale of 1.
        Assert.Equal(0f, Time.timeScale);
        Assert.True(UIManager.Instance.IsTopView("GamePausePopup"));
        Click("btnYes");
        Assert.Equal(1f, Time.timeScale);
        Assert.True(UIManager.Instance.IsTopView("GameView"));

        // One crash is added so that the retry below can be seen to reset the count to 0.
        View.AddCrashCount(Vector3.zero);
        Key(KeyCode.Escape);
        Assert.True(UIManager.Instance.IsTopView("GamePausePopup"));
        Click("btnRetry");
        // No only dismisses the confirmation, and the pause popup stays on top.
        Click("btnNo");
        Assert.True(UIManager.Instance.IsTopView("GamePausePopup"));
        Click("btnRetry");
        Click("btnYes");
        Run(0.5f);
        // After the retry the loader holds stage 1 in challenge mode, and the reloaded
        // GameController keeps that mode.
        Assert.Equal((1, GameMode.GM_CHALLENGE), (SceneLoader.Instance.stageNumber, SceneLoader.Instance.gameMode));
        Assert.Equal(GameMode.GM_CHALLENGE, Root.GetComponent<GameController>().gameMode);
        Assert.Equal((1f, 0), (Time.timeScale, View.GetCrashCount()));

        Click("btnPause");
        Click("btnExit");
        Click("btnYes");
        Run(0.5f);
        Assert.True(UIManager.Instance.IsTopView("MainView"));
        // Leaving through Exit also restores the time scale that the pause had set to 0.
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void PauseTogglesSaveSoundAndControls()
    {
        Play();
        Click("btnPause");
        Click("btnBgm");
        Click("Toggle2");
        // The settings are saved the moment they change, so the file already holds the new values
        // without leaving the popup.
        string saved = File.ReadAllText(Path.Combine(DataPath, "Json", "hardwareInfo.json"));
        Assert.Contains("\"sound_bgm\":false", saved);
        Assert.Contains("\"controlType\":1", saved);
    }

    [Fact]
    public void LeverPedalsAndHandleDriveTheWheelsAndTheCameraViewsChange()
    {
        Play();
        PlayerController car = Car.GetComponent<PlayerController>();
        WheelInfo front = car.truck_Infos[0], rear = car.truck_Infos[1];
        Transform pedals = GameObject.Find("btnBreakAccel").transform;
        BreakAccelButton pedal = pedals.GetComponent<BreakAccelButton>();
        Engine.Frame();
        // With no gear chosen, the rear wheels get no motor torque and are held with 750 brake
        // torque.
        Assert.Equal((0f, 750f), (rear.leftWheel.motorTorque, rear.rightWheel.brakeTorque));

        Gear(0);
        Engine.Frame();
        // In drive with no pedal pressed, the rear wheels creep at 15 torque and the brakes are
        // off.
        Assert.Equal((15f, 0f), (rear.rightWheel.motorTorque, rear.leftWheel.brakeTorque));
        pedal.OnPointerDown(At(pedals, new Vector3(50, 0, 0)));
        Engine.Frame();
        // Pressing the right half of the pedals gives the rear wheels 150 torque; the front wheels
        // stay at 0, so only the rear wheels drive.
        Assert.Equal((150f, 0f), (rear.leftWheel.motorTorque, front.leftWheel.motorTorque));
        pedal.OnPointerDown(At(pedals, new Vector3(-50, 0, 0)));
        Engine.Frame();
        // The left half brakes all wheels at 750, cuts the motor and swaps the brake-light
        // material on child 3 of the car body.
        Assert.Equal((0f, 750f), (rear.leftWheel.motorTorque, front.rightWheel.brakeTorque));
        Assert.Equal("Cars_Mobile_Break", Car.transform.GetChild(0).GetChild(3).GetComponent<Renderer>().material.name);

        Gear(2);
        pedal.OnPointerDown(At(pedals, new Vector3(50, 0, 0)));
        Engine.Frame();
        // In reverse the torque flips sign: -150 under the pedal and -15 once it is released.
        Assert.Equal(-150f, rear.rightWheel.motorTorque);
        pedal.OnPointerUp(null);
        Engine.Frame();
        Assert.Equal(-15f, rear.rightWheel.motorTorque);

        Transform hand = GameObject.Find("btnHand").transform;
        HandleButton handle = hand.GetComponent<HandleButton>();
        // Pressing at (100,0) and dragging to (0,100) turns the handle 90 degrees. With 540 handle
        // degrees mapped to 40 wheel degrees and the sign inverted, the front steer angle is
        // -90*40/540, about -6.67.
        handle.OnPointerDown(At(hand, new Vector3(100, 0, 0)));
        handle.OnDrag(At(hand, new Vector3(0, 100, 0)));
        Engine.Frame();
        Assert.Equal(-90f * 40 / 540, front.leftWheel.steerAngle, 2);
        // The rear wheels never steer.
        Assert.Equal(0f, rear.rightWheel.steerAngle);

        CameraControlButton views = GameObject.Find("btnCameraControl").GetComponent<CameraControlButton>();
        Transform target = GameObject.Find("MainCameraTarget").transform;
        Vector3 home = target.localPosition;
        // A push 150 units to the left puts the camera target on the LeftCamera anchor; a zero
        // push brings it back to its starting local position.
        views.TutorialCameraCon(new Vector3(-150, 0, 0));
        Assert.Equal(target.parent.Find("LeftCamera").localPosition, target.localPosition);
        views.TutorialCameraCon(Vector3.zero);
        Assert.Equal(home, target.localPosition);
    }

    [Fact]
    public void ASwipeOnTheCameraAreaChoosesTheViewAndLiftingKeepsIt()
    {
        Play();
        Transform target = GameObject.Find("MainCameraTarget").transform;
        // The host's script commands press, drag and release the camera control as pointer events.
        Program.Execute("press btnCameraControl 0 0");
        Program.Execute("drag -150 0");
        Assert.Equal(target.parent.Find("LeftCamera").localPosition, target.localPosition);
        // A later upward drag switches to the back view, and releasing the control does not snap
        // the camera back.
        Program.Execute("drag 0 150");
        Program.Execute("release");
        Assert.Equal(target.parent.Find("BackCamera").localPosition, target.localPosition);
    }

    [Fact]
    public void ACrashCountsOnceUntilTheCarHasDrivenOnAndBumpsNever()
    {
        Play();
        // A bump object is not a crash.
        Hit("Object_Bump (3)");
        Assert.Equal(0, View.GetCrashCount());
        Hit("Wall");
        // Only the first of two hits in the same frame counts.
        Hit("Wall");
        Assert.Equal(1, View.GetCrashCount());
        Assert.Equal(new Vector3(1, 0, 2), GameObject.Find("Particle_Crash(Clone)").transform.position);
        Assert.Equal("1 / 3", Label("lblCrash"));
        // After a frame the car is still immune, so a third hit counts nothing until it has driven
        // 31 units.
        Engine.Frame();
        Hit("Wall");
        Assert.Equal(1, View.GetCrashCount());
        Drive();
        Hit("Wall");
        Assert.Equal(2, View.GetCrashCount());
    }

    [Fact]
    public void CoinsGiveGoldAndALifeIsTakenOnlyAfterACrash()
    {
        Play();
        GameObject coin = Place("Object", "Item_Coin");
        // The coin is entered twice, yet it pays 10 gold only once before it is destroyed on the
        // next frame.
        Enter(coin);
        Enter(coin);
        Engine.Frame();
        Assert.True(coin == null);
        Assert.Equal("10", Label("lblGold"));
        Assert.NotNull(GameObject.Find("Particle_Item_Coin_Add(Clone)"));

        GameObject life = Place("Object", "Item_Life");
        // A life item stays in place while there is no crash to take back.
        Enter(life);
        Engine.Frame();
        Assert.False(life == null);
        Hit("Wall");
        // Once a crash is counted, the car still standing in the trigger collects the life, which
        // sets the crash count back to 0.
        life.SendMessage("OnTriggerStay", Car.transform.GetChild(0).Find("Car_Collider").GetChild(0).GetComponent<Collider>());
        Engine.Frame();
        Assert.True(life == null);
        Assert.Equal(0, View.GetCrashCount());
        Assert.NotNull(GameObject.Find("Particle_Item_Star_Add2(Clone)"));
    }

    [Fact]
    public void EachCheckpointOrParkingAreaIsOneMissionAndTheLastClearsTheRun()
    {
        Play();
        GameObject checkPoint = Place("MissionObject", "CheckPoint");
        // A collider that is not one of the car's corners is ignored, so the scene's parking area
        // and the checkpoint still make two missions.
        checkPoint.transform.GetChild(0).gameObject.SendMessage("OnTriggerEnter", new GameObject("Cone").AddComponent<BoxCollider>());
        Assert.Equal(2, Missions.childCount);

        Enter(checkPoint.transform.GetChild(0).gameObject);
        // The checkpoint leaves MissionObject at once, so one mission remains; the object itself
        // is destroyed on the next frame.
        Assert.Equal(("1", 1), (Label("lblMission"), Missions.childCount));
        Engine.Frame();
        Assert.True(checkPoint == null);
        Assert.True(UIManager.Instance.IsTopView("GameView"));

        Park();
        // Parking clears the last mission, and the run ends with the reward popup.
        Assert.Equal(0, Missions.childCount);
        Assert.True(UIManager.Instance.IsTopView("RewardPopup"));
    }

    [Fact]
    public void StandingInTheAreaShowsThePointerAndGearPTurnsOrClearsIt()
    {
        Play();
        ParkingArea area = Missions.GetChild(0).GetComponent<ParkingArea>();
        Canvas pointer = GameObject.Find("GameView/imgPointer").GetComponent<Canvas>();
        Gear(0);
        // Three corners are not enough. The fourth shows the pointer over the P position of the
        // gear lever.
        Enter(area.gameObject, 3);
        Assert.False(pointer.enabled);
        Enter(area.gameObject, 1);
        Assert.True(pointer.enabled);
        Assert.Equal(View.transform.Find("btnGear/imgGearP").position, pointer.transform.position);

        // With _isRotate set, P hides the pointer and turns the car to a yaw of 10 degrees over
        // the second, and the mission is kept.
        area._isRotate = true;
        Gear(3);
        Run(1);
        Assert.False(pointer.enabled);
        Assert.Equal(10f, Car.transform.eulerAngles.y, 0);
        Assert.Equal(1, Missions.childCount);

        // Clearing _isRotate lets the area finish on the next frame, which clears the run.
        area._isRotate = false;
        Engine.Frame();
        Assert.True(area == null);
        Assert.True(UIManager.Instance.IsTopView("RewardPopup"));
    }

    [Fact]
    public void AClearedRunSavesItsStarsAndGoldForTheMenu()
    {
        Play();
        Enter(Place("Object", "Item_Coin"));
        Hit("Wall");
        Park();
        // One crash leaves two of three stars.
        Assert.Equal("★★☆", GameObject.Find("RewardPopup/imgPopup/lblTitle").GetComponent<UnityEngine.UI.Text>().text);
        Assert.Contains("\"starList\":[2]", File.ReadAllText(Path.Combine(DataPath, "Json", "userInfo.json")));
        Click("btnYes2");
        Run(0.5f);
        Assert.Contains("lblStar \"2 / 3\"", ScreenText());
        // The menu shows the stage's 2 stars of 3, and gold is the starting 100 plus the 10 from
        // the coin.
        Assert.Contains("lblGold \"110\"", ScreenText());
    }

    [Fact]
    public void TheFourthCrashLosesTheRun()
    {
        Play();
        // Each crash is followed by a drive so that every one counts.
        for (int i = 0; i < 3; i++)
        {
            Hit("Wall");
            Drive();
        }
        Assert.True(UIManager.Instance.IsTopView("GameView"));
        Hit("Wall");
        // The fourth crash ends the run with a message popup, and the stage is not counted on the
        // menu.
        Assert.True(UIManager.Instance.IsTopView("MessagePopup"));
        Click("btnYes2");
        Run(0.5f);
        Assert.True(UIManager.Instance.IsTopView("MainView"));
        Assert.Equal(0, MainManager.Instance.GetStageCount());
    }

    [Theory]
    [InlineData(3, 0, 1)]
    [InlineData(2, 1, 2)]
    [InlineData(0, 2, 3)]
    public void StarsAreThreeLessACrashPlusAStarItemWithinOneToThree(int crashes, int stars, int expected)
    {
        Play();
        for (int i = 0; i < crashes; i++)
            View.AddCrashCount(Vector3.zero);
        for (int i = 0; i < stars; i++)
            View.GetItem(ItemObject.ItemType.star, i);
        Park();
        Assert.Equal(expected, MainManager.Instance.GetTotalStar());
    }

    [Fact]
    public void TheLevelIsRebuiltFromPrefabsByNameInTenthsWithOptions()
    {
        // The registered scene stands in for a level asset: a game scene whose car is renamed and
        // which holds a patrol car with options and fractional placement.
        Engine.RegisterScene("Test/Level", () =>
        {
            Scenes.Game();
            Root.Find("Player").GetChild(0).name = "AnyCar";
            PatrolCarObject patrol = new GameObject("Object_PatrolCar (2)").AddComponent<PatrolCarObject>();
            patrol.transform.parent = Root.Find("Object");
            patrol.transform.localPosition = new Vector3(3.14f, 0.25f, -1f);
            patrol.transform.localEulerAngles = new Vector3(0, -90, 0);
            (patrol._moveVelo, patrol._waitTime, patrol._distance) = (2.5f, 0.3f, 6f);
        });
        Boot();
        Load("Test/Level");

        // Loading replaces the renamed car with the PlayerCar prefab, which carries a
        // PlayerController.
        Assert.NotNull(Root.Find("Player/PlayerCar").GetComponent<PlayerController>());
        PatrolCarObject rebuilt = Root.Find("Object/Object_PatrolCar (2)").GetComponent<PatrolCarObject>();
        // The patrol car is rebuilt from its prefab by name, which brings its BoxCollider.
        Assert.NotNull(rebuilt.GetComponent<BoxCollider>());
        // Positions are kept to tenths: 3.14 becomes 3.1, 0.25 becomes 0.2, and -1 stays as it is.
        Assert.Equal((3.1f, 0.2f, -1f), (rebuilt.transform.localPosition.x, rebuilt.transform.localPosition.y, rebuilt.transform.localPosition.z));
        // A yaw of -90 reads back as 270 once rebuilt.
        Assert.Equal(270f, rebuilt.transform.localEulerAngles.y, 3);
        Assert.Equal((2.5f, 0.3f, 6f), (rebuilt._moveVelo, rebuilt._waitTime, rebuilt._distance));
        // A ParkingArea is present under MissionObject after the rebuild.
        Assert.NotNull(Root.Find("MissionObject/ParkingArea").GetComponent<ParkingArea>());

        // Without a GameRoot the level is played as the scene holds it.
        Engine.RegisterScene("Test/NoRoot", () =>
        {
            Scenes.Game();
            Root.name = "Level";
            Object.DestroyImmediate(Car);
            Object.Instantiate(Resources.Load<GameObject>("Prefabs/Ingame/Player/PlayerCar"), GameObject.Find("Level/Player").transform);
        });
        Load("Test/NoRoot");
        Assert.Equal("1", Label("lblMission"));
        Assert.NotNull(GameObject.Find("MainCamera"));
    }
}
