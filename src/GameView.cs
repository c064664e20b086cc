using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The driving screen. It counts crashes, gold, stars and the missions left under the level's
/// MissionObject, pauses the run, and ends it lost or cleared. A stage run starts with its tutorial;
/// the other modes race a ghost. While MetaInfo.debugRecord is set the run is recorded.
/// </summary>
public class GameView : ViewBase
{
    protected Button _btnPause;
    protected GearButton _btnGear;
    protected Text _lblCrash;
    protected Text _lblGold;
    protected Text _lblMission;
    protected TutorialPointerImage _imgPointer;

    protected GameMode _gameMode;
    protected int _stageNumber;
    protected int _crashCount;
    protected int _gold;
    protected int _star;
    protected bool _isEnd;
    protected Transform _missionObject;
    protected Transform _car;
    protected GhostObject _ghost;
    protected Consts.RecordCar _record = new Consts.RecordCar();
    protected int _frame;

    // The run is lost on the crash after the third.
    public const int MAX_CRASH = 3;
    public const int COIN_GOLD = 10;

    public static string GetViewName() { return "GameView"; }

    protected override void SetChild()
    {
        _btnPause = transform.Find("btnPause").GetComponent<Button>();
        _btnGear = transform.Find("btnGear").GetComponent<GearButton>();
        _lblCrash = transform.Find("lblCrash").GetComponent<Text>();
        _lblGold = transform.Find("lblGold").GetComponent<Text>();
        _lblMission = transform.Find("lblMission").GetComponent<Text>();
        _imgPointer = transform.Find("imgPointer").GetComponent<TutorialPointerImage>();

        _btnPause.onClick.RemoveAllListeners();
        _btnPause.onClick.AddListener(() =>
        {
            OnClickPause(_btnPause.gameObject);
        });
    }

    public override void Initialize(Dictionary<string, object> options)
    {
        SetChild();

        // A retry from the pause popup arrives with time still stopped.
        Time.timeScale = 1;

        if (options.ContainsKey("gameMode"))
            _gameMode = (GameMode)options["gameMode"];
        if (options.ContainsKey("stageNumber"))
            _stageNumber = (int)options["stageNumber"];

        _imgPointer.Hide();
    }

    /// <summary>
    /// Called by GameController once the level is built: hands the controls to the player's car
    /// (the first child of the Player group) and starts counting the missions.
    /// </summary>
    public void SetChild2()
    {
        _car = GameObject.Find("Player").transform.GetChild(0);
        _car.GetComponent<PlayerController>().SetButton();
        _missionObject = GameObject.Find("MissionObject").transform;
        Refresh();

        if (_gameMode != GameMode.GM_STAGE)
        {
            Consts.RecordCar record = MonoSingleton<FileManager>.Instance.ReadRecordCar(_stageNumber);
            _ghost = new GameObject("Ghost").AddComponent<GhostObject>();
            _ghost.SetRecordCar(record);
            _ghost.SetCar(record.carIndex);
        }
        // TutorialPopup plays stages 1 to 4 only; time stands still until it calls back.
        else if (_stageNumber > 0 && _stageNumber < 5)
        {
            Time.timeScale = 0;
            Dictionary<string, object> options = new Dictionary<string, object>();
            options.Add("stageNum", _stageNumber);
            options.Add("targetPos", transform.Find(_stageNumber == 3 ? "btnHand" : "btnCameraControl").localPosition);
            options.Add("exit", (Consts.LambdaFunc)(() => { Time.timeScale = 1; }));
            MonoSingleton<UIManager>.Instance.Show<TutorialPopup>(options);
        }
    }

    // One frame of the run (60 a second of game time): the recording and the ghost's replay.
    void FixedUpdate()
    {
        if (_isEnd)
            return;
        if (Consts.MetaInfo.debugRecord)
            _record.SetData(_car.position, _car.eulerAngles, _frame);
        int ghost = _ghost == null ? 0 : _ghost.SetAnimation(_frame, Time.deltaTime);
        if (ghost >= 2)
        {
            Debug.Log(ghost == 2 ? "Ghost clear" : "Ghost over");
            Destroy(_ghost.gameObject);
        }
        _frame++;
    }

    void SaveRecord(bool clear)
    {
        if (!Consts.MetaInfo.debugRecord)
            return;
        if (clear)
            _record.gameClearFrame = _frame;
        else
            _record.gameOverFrame = _frame;
        _record.carIndex = MonoSingleton<MainManager>.Instance.GetCarIndex();
        MonoSingleton<FileManager>.Instance.WriteRecordCar(_record, _stageNumber);
    }

    public void Refresh()
    {
        _lblCrash.text = _crashCount + " / " + MAX_CRASH;
        _lblGold.text = _gold.ToString();
        _lblMission.text = _missionObject.childCount.ToString();
    }

    public void AddCrashCount(Vector3 point)
    {
        if (_isEnd)
            return;
        _crashCount++;
        Instantiate(Resources.Load<GameObject>("Prefabs/Particle/Particle_Crash"), point, Quaternion.identity);
        Refresh();

        if (_crashCount > MAX_CRASH)
        {
            _isEnd = true;
            SaveRecord(false);
            Dictionary<string, object> options = new Dictionary<string, object>();
            options.Add("type", MessagePopupType.MP_TYPE_OK);
            options.Add("msg", MonoSingleton<TextManager>.Instance.GetText(TextList.GAME_END));
            options.Add("ok", (Consts.LambdaFunc)(() =>
            {
                MonoSingleton<SceneLoader>.Instance.SceneLoad(MainScene.GetScenePath());
            }));
            MonoSingleton<UIManager>.Instance.Show<MessagePopup>(options);
        }
    }

    public int GetCrashCount()
    {
        return _crashCount;
    }

    public void GetItem(ItemObject.ItemType type, int itemIndex)
    {
        if (type == ItemObject.ItemType.coin)
            _gold += COIN_GOLD;
        if (type == ItemObject.ItemType.star)
            _star++;
        // ItemObject takes a life only after a crash.
        if (type == ItemObject.ItemType.life)
            _crashCount--;
        Refresh();
    }

    /// <summary>
    /// A finished mission has already left MissionObject (ParkingArea and CrossObject move it out
    /// before destroying it), so the missions left are its children.
    /// </summary>
    public void RefreshMission(bool inArea, bool done)
    {
        if (inArea)
            _imgPointer.SetTarget(_btnGear._imgGear[3].transform.position, new Vector3(0, 40, 0));
        else
            _imgPointer.Hide();
        Refresh();

        if (done && !_isEnd && _missionObject.childCount == 0)
        {
            _isEnd = true;
            SaveRecord(true);
            // Three stars less one a crash, one back a star item; at least one.
            int star = Mathf.Clamp(3 - _crashCount + _star, 1, 3);
            MonoSingleton<MainManager>.Instance.SetStageResult(_stageNumber, star, _gold);

            Dictionary<string, object> options = new Dictionary<string, object>();
            options.Add("title", new string('★', star) + new string('☆', 3 - star));
            options.Add("gold", _gold);
            options.Add("ok", (Consts.LambdaFunc)(() =>
            {
                MonoSingleton<SceneLoader>.Instance.SceneLoad(MainScene.GetScenePath());
            }));
            MonoSingleton<UIManager>.Instance.Show<RewardPopup>(options);
        }
    }

    public override void BackKeyAction()
    {
        OnClickPause(null);
    }

    protected void OnClickPause(GameObject go)
    {
        if (!MonoSingleton<UIManager>.Instance.IsTopView(GetViewName()) || lockButton)
            return;
        ParkUtils.PlayClickSound(Consts.UIConstants.DefaultButtonSound);
        Time.timeScale = 0;

        Dictionary<string, object> options = new Dictionary<string, object>();
        options.Add("exit", (Consts.LambdaFunc)(() =>
        {
            MonoSingleton<SceneLoader>.Instance.SceneLoad(MainScene.GetScenePath());
        }));
        options.Add("retry", (Consts.LambdaFunc)(() =>
        {
            MonoSingleton<SceneLoader>.Instance.SceneLoad(GameScene.GetScenePath(), _stageNumber, _gameMode);
        }));
        options.Add("continue", (Consts.LambdaFunc)(() =>
        {
            Time.timeScale = 1;
        }));
        options.Add("multi", _gameMode == GameMode.GM_MULTI);
        MonoSingleton<UIManager>.Instance.Show<GamePausePopup>(options);
    }
}
