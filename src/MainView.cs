/*
 * Drives the main menu screen. Initialize looks up and wires the child widgets through SetChild,
 * resets the time scale and music, may open the daily popup, then fills the labels and rebuilds
 * the scrolling list. Each button handler first checks that this view is the top view in UIManager
 * and that lockButton is clear, plays the click feedback, then opens a popup, loads a scene or
 * forwards a request to AdaptManager. The shop, gold and garage popups get Refresh as their "exit"
 * callback so the labels can be redrawn. Update adds keyboard shortcuts for picking a debug ghost
 * index and logging a UUID.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class MainView : ViewBase
{
    /// <summary>
    /// Widget references resolved by SetChild from the hierarchy under imgBg; they stay null until
    /// Initialize has run, so Refresh and every click handler depend on that order.
    /// </summary>
    protected Image _imgBg;
    protected Image _imgTitle;
    protected Button _btnExit;
    protected Button _btnVideoReward;
    protected Image _imgStar;
    protected Text _lblStar;
    protected Button _btnGold;
    protected Text _lblGold;
    protected GridLayoutGroup _imgSide_l;
    protected Button _btnGameCenter_l;
    protected Button _btnAchieve_l;
    protected Button _btnLeader_l;
    protected Button _btnMore_l;
    protected Button _btnShare_l;
    protected Button _btnOption_l;
    protected Image _imgSide_r;
    protected Button _btnShop_r;
    protected Button _btnGarage_r;
    protected Button _btnChallenge_r;
    protected Button _btnMulti_r;

    /// <summary>
    /// Holds the result of GetCanGetTimeReward as read in Initialize; it is only used there to
    /// decide whether to stamp the reward and open the daily popup.
    /// </summary>
    protected bool _isTimeReward;

    /// <summary>
    /// The IsTopView checks in this class compare against this name.
    /// </summary>
    public static string GetViewName() { return "MainView"; }

    void Start()
    {
        // Ad placements are hidden as soon as the menu object starts; Unity calls Start once,
        // before the object's first Update.
        MonoSingleton<AdaptManager>.Instance.SendHideBarAd();
        MonoSingleton<AdaptManager>.Instance.SendHideMidAd();
    }

    protected override void SetChild() {
        // Each lookup uses Transform.Find with a child name. A missing or renamed child makes Find
        // return null, and the GetComponent after it then throws a NullReferenceException, so the
        // prefab must keep these names.
        _imgBg = transform.Find("imgBg").GetComponent<Image>();
        _imgTitle = _imgBg.transform.Find("imgTitle").GetComponent<Image>();
        _btnExit = _imgBg.transform.Find("btnExit").GetComponent<Button>();
        _btnVideoReward = _imgBg.transform.Find("btnVideoReward").GetComponent<Button>();
        _imgStar = _imgBg.transform.Find("imgStar").GetComponent<Image>();
        _lblStar = _imgStar.transform.Find("lblStar").GetComponent<Text>();
        _btnGold = _imgBg.transform.Find("btnGold").GetComponent<Button>();
        _lblGold = _btnGold.transform.Find("lblGold").GetComponent<Text>();
        _imgSide_l = _imgBg.transform.Find("imgSide_l").GetComponent<GridLayoutGroup>();
        _btnGameCenter_l = _imgSide_l.transform.Find("btnGameCenter_l").GetComponent<Button>();
        _btnAchieve_l = _imgSide_l.transform.Find("btnAchieve_l").GetComponent<Button>();
        _btnLeader_l = _imgSide_l.transform.Find("btnLeader_l").GetComponent<Button>();
        _btnMore_l = _imgSide_l.transform.Find("btnMore_l").GetComponent<Button>();
        _btnShare_l = _imgSide_l.transform.Find("btnShare_l").GetComponent<Button>();
        _btnOption_l = _imgSide_l.transform.Find("btnOption_l").GetComponent<Button>();
        _imgSide_r = _imgBg.transform.Find("imgSide_r").GetComponent<Image>();
        _btnShop_r = _imgSide_r.transform.Find("btnShop_r").GetComponent<Button>();
        _btnGarage_r = _imgSide_r.transform.Find("btnGarage_r").GetComponent<Button>();
        _btnChallenge_r = _imgSide_r.transform.Find("btnChallenge_r").GetComponent<Button>();
        _btnMulti_r = _imgSide_r.transform.Find("btnMulti_r").GetComponent<Button>();

        // Listeners are cleared before each one is added because Initialize calls SetChild every
        // time it runs; without this a second Initialize would make one click run the handler
        // twice. RemoveAllListeners clears only listeners added from script, not ones set in the
        // Inspector.
        _btnExit.onClick.RemoveAllListeners();
        _btnExit.onClick.AddListener(() =>
        {
            OnClickExit(_btnExit.gameObject);
        });

        _btnVideoReward.onClick.RemoveAllListeners();
        _btnVideoReward.onClick.AddListener(() =>
        {
            OnClickVideoReward(_btnVideoReward.gameObject);
        });
        
        _btnGold.onClick.RemoveAllListeners();
        _btnGold.onClick.AddListener(() =>
        {
            OnClickGold(_btnGold.gameObject);
        });

        _btnGameCenter_l.onClick.RemoveAllListeners();
        _btnGameCenter_l.onClick.AddListener(() =>
        {
            OnClickGameCenterl(_btnGameCenter_l.gameObject);
        });

        _btnAchieve_l.onClick.RemoveAllListeners();
        _btnAchieve_l.onClick.AddListener(() =>
        {
            OnClickAchievel(_btnAchieve_l.gameObject);
        });

        _btnLeader_l.onClick.RemoveAllListeners();
        _btnLeader_l.onClick.AddListener(() =>
        {
            OnClickLeaderl(_btnLeader_l.gameObject);
        });

        _btnMore_l.onClick.RemoveAllListeners();
        _btnMore_l.onClick.AddListener(() =>
        {
            OnClickMorel(_btnMore_l.gameObject);
        });

        _btnShare_l.onClick.RemoveAllListeners();
        _btnShare_l.onClick.AddListener(() =>
        {
            OnClickSharel(_btnShare_l.gameObject);
        });

        _btnOption_l.onClick.RemoveAllListeners();
        _btnOption_l.onClick.AddListener(() =>
        {
            OnClickOptionl(_btnOption_l.gameObject);
        });

        _btnShop_r.onClick.RemoveAllListeners();
        _btnShop_r.onClick.AddListener(() =>
        {
            OnClickShopr(_btnShop_r.gameObject);
        });

        _btnGarage_r.onClick.RemoveAllListeners();
        _btnGarage_r.onClick.AddListener(() =>
        {
            Debug.Log("clickGarge");
            OnClickGarager(_btnGarage_r.gameObject);
        });

        _btnChallenge_r.onClick.RemoveAllListeners();
        _btnChallenge_r.onClick.AddListener(() =>
        {
            OnClickChallenger(_btnChallenge_r.gameObject);
        });

        _btnMulti_r.onClick.RemoveAllListeners();
        _btnMulti_r.onClick.AddListener(() =>
        {
            OnClickMultir(_btnMulti_r.gameObject);
        });
        
        // Runs last because it writes sprites onto _imgTitle and _btnVideoReward, which must
        // already be resolved.
        SetChildManually();
    }

    void SetChildManually() {
        // EN and JA each have their own title sprite, and any other language falls back to the CN
        // sprite. Resources.Load returns null for a path it cannot find, which leaves the Image
        // without a sprite.
        if (MonoSingleton<MainManager>.Instance.language == Consts.LANGUAGE.EN)
        {
            _imgTitle.sprite = Resources.Load<Sprite>("Sprites/01_main/title_cnva_US");
        }
        else if (MonoSingleton<MainManager>.Instance.language == Consts.LANGUAGE.JA)
        {
            _imgTitle.sprite = Resources.Load<Sprite>("Sprites/01_main/title_cnva_JP");
        }
        else
        {
            _imgTitle.sprite = Resources.Load<Sprite>("Sprites/01_main/title_cnva_CN");
        }

        _btnVideoReward.image.sprite = Resources.Load<Sprite>("Sprites/02_common/ad_reward/ad");
    }

    public override void Initialize(Dictionary<string, object> options)
    {
        // SetChild must come first, since every later step, including Refresh and
        // Refresh_ItemList, reads the fields it fills.
        SetChild();

        // Restores normal time flow before music and popups start, whatever scale an earlier
        // screen left behind.
        Time.timeScale = 1;

        MonoSingleton<AudioManager>.Instance.PlayBGM("Sounds/BGM/Sn20");
        
        _isTimeReward = MonoSingleton<MainManager>.Instance.GetCanGetTimeReward();
        // When due, the daily popup shows over the menu; the stamp holds it back for a day.
        if (_isTimeReward)
        {
            MonoSingleton<MainManager>.Instance.SetTimeReward();
            MonoSingleton<UIManager>.Instance.Show<EveryDayPopup>();
        }

        MonoSingleton<MainManager>.Instance.SetVideoAds(true);

        // Refresh fills the labels and button states, and Refresh_ItemList then rebuilds the
        // scroll list from scratch.
        Refresh();
        Refresh_ItemList();
    }

    public override void BackKeyAction()
    {
        // The back key is ignored unless this view is on top and buttons are unlocked. Otherwise
        // it opens the same exit popup as the exit button, but without the click animation or
        // sound.
        if (!MonoSingleton<UIManager>.Instance.IsTopView(GetViewName()) || lockButton)
            return;

        MonoSingleton<UIManager>.Instance.Show<ExitGamePopup>();
    }

    public void Refresh()
    {
        // The video button is clickable only while MainManager reports a video ad ready; each
        // later Refresh reads this again.
        _btnVideoReward.interactable = MonoSingleton<MainManager>.Instance.GetReadyVideoAds();
        
        // If any of the three debug flags is set, the debug sprite replaces the language title
        // chosen in SetChildManually.
        if (Consts.MetaInfo.debugFrame || Consts.MetaInfo.debugRecord || Consts.MetaInfo.debugStageOpen) {
            _imgTitle.sprite = Resources.Load<Sprite>("Sprites/01_main/debug");
        }
        _lblGold.text = MonoSingleton<MainManager>.Instance.GetUserGold().ToString();
        // Shows earned stars against the maximum of three per stage. With 12 stages and 20 stars
        // earned, the label reads "20 / 36".
        _lblStar.text = MonoSingleton<MainManager>.Instance.GetTotalStar().ToString() + " / " + (MonoSingleton<MainManager>.Instance.GetStageCount()*3).ToString();

        // These three buttons are made visible on every refresh, so hiding them elsewhere lasts
        // only until the next Refresh.
        _btnGameCenter_l.gameObject.SetActive(true);
        _btnShare_l.gameObject.SetActive(true);
        _btnExit.gameObject.SetActive(true);
    }
    


     public void Refresh_ItemList() {
        GameObject ScrollListObj = _imgBg.transform.Find("ScrollList").gameObject;
        // DestroyImmediate is needed here: Destroy only takes effect at the end of the frame, so
        // childCount would never drop and the loop would never end. Children are removed one at a
        // time from index 0 until none remain, and then ScrollList rebuilds its contents.
        while (!(ScrollListObj.transform.childCount <= 0))
        {
            DestroyImmediate(ScrollListObj.transform.GetChild(0).gameObject); 
        }
         ScrollListObj.GetComponent<ScrollList>().Refresh();
    }

    public void Update() {
        // Only when debugRecord is set, the backquote key selects index -1 and keys 0 to 9 select
        // ghost index 0 to 9. The checks are independent, so if several keys go down in one frame
        // the last one checked wins: pressing 2 and 5 together leaves 5.
        if (Consts.MetaInfo.debugRecord) {
            if (Input.GetKeyDown(KeyCode.BackQuote)) {
                Consts.MetaInfo.multiGhostIndex = -1;
                Debug.Log("Ghost Data : " + Consts.MetaInfo.multiGhostIndex);
            }
            if (Input.GetKeyDown(KeyCode.Alpha0)) {
                Consts.MetaInfo.multiGhostIndex = 0;
                Debug.Log("Ghost Data : " + Consts.MetaInfo.multiGhostIndex);
            }
            if (Input.GetKeyDown(KeyCode.Alpha1)) {
                Consts.MetaInfo.multiGhostIndex = 1;
                Debug.Log("Ghost Data : " + Consts.MetaInfo.multiGhostIndex);
            }
            if (Input.GetKeyDown(KeyCode.Alpha2)) {
                Consts.MetaInfo.multiGhostIndex = 2;
                Debug.Log("Ghost Data : " + Consts.MetaInfo.multiGhostIndex);
            }
            if (Input.GetKeyDown(KeyCode.Alpha3)) {
                Consts.MetaInfo.multiGhostIndex = 3;
                Debug.Log("Ghost Data : " + Consts.MetaInfo.multiGhostIndex);
            }
            if (Input.GetKeyDown(KeyCode.Alpha4)) {
                Consts.MetaInfo.multiGhostIndex = 4;
                Debug.Log("Ghost Data : " + Consts.MetaInfo.multiGhostIndex);
            }
            if (Input.GetKeyDown(KeyCode.Alpha5)) {
                Consts.MetaInfo.multiGhostIndex = 5;
                Debug.Log("Ghost Data : " + Consts.MetaInfo.multiGhostIndex);
            }
            if (Input.GetKeyDown(KeyCode.Alpha6)) {
                Consts.MetaInfo.multiGhostIndex = 6;
                Debug.Log("Ghost Data : " + Consts.MetaInfo.multiGhostIndex);
            }
            if (Input.GetKeyDown(KeyCode.Alpha7)) {
                Consts.MetaInfo.multiGhostIndex = 7;
                Debug.Log("Ghost Data : " + Consts.MetaInfo.multiGhostIndex);
            }
            if (Input.GetKeyDown(KeyCode.Alpha8)) {
                Consts.MetaInfo.multiGhostIndex = 8;
                Debug.Log("Ghost Data : " + Consts.MetaInfo.multiGhostIndex);
            }
            if (Input.GetKeyDown(KeyCode.Alpha9)) {
                Consts.MetaInfo.multiGhostIndex = 9;
                Debug.Log("Ghost Data : " + Consts.MetaInfo.multiGhostIndex);
            }
        }

        // The Q shortcut works whether or not any debug flag is set. Substring(24, 12) takes the
        // 12 characters that start at index 24, which for a 36-character hyphenated UUID is its
        // last group; a shorter string makes Substring throw ArgumentOutOfRangeException.
        if (Input.GetKeyDown (KeyCode.Q)) {
            string uuid = UUID.M_Create_UUID();
            Debug.Log("Create UUID : " + uuid);
            string xtrimUUID = uuid.Substring(24, 12);
            Debug.Log("Create uuid : " + xtrimUUID);
        }
    }

    protected void OnClickExit(GameObject go)
    {
        // This guard appears in every handler. A click takes effect only when this view is the top
        // view and lockButton is false, so while a popup sits over the menu, its buttons do
        // nothing.
        if (!MonoSingleton<UIManager>.Instance.IsTopView(GetViewName()) || lockButton)
            return;
        ParkUtils.PlayClickAction(_btnExit.transform);
        ParkUtils.PlayClickSound(Consts.UIConstants.DefaultButtonSound);
        
        MonoSingleton<UIManager>.Instance.Show<ExitGamePopup>();
        Debug.Log("OnClickExit");
    }

    protected void OnClickVideoReward(GameObject go)
    {
        if (!MonoSingleton<UIManager>.Instance.IsTopView(GetViewName()) || lockButton)
            return;
        ParkUtils.PlayClickAction(_btnVideoReward.transform);
        ParkUtils.PlayClickSound(Consts.UIConstants.DefaultButtonSound);

        // Calling Refresh after the ad call re-reads ad readiness and the gold and star totals, so
        // the button state and labels update at once.
        MonoSingleton<MainManager>.Instance.ShowVideoAds();
        Refresh();
    }

    protected void OnClickGold(GameObject go)
    {
        if (!MonoSingleton<UIManager>.Instance.IsTopView(GetViewName()) || lockButton)
            return;
        ParkUtils.PlayClickAction(_btnGold.transform);
        ParkUtils.PlayClickSound(Consts.UIConstants.DefaultButtonSound);
        // The "exit" entry hands Refresh to ShopPopup as a callback, and "isGold" is passed as
        // true; the shop button builds the same options.
        Dictionary<string, object> options = new Dictionary<string, object>();
        options.Add("exit", new Consts.LambdaFunc(() =>
        {
            Refresh();
        }));
        options.Add("isGold", true);
        MonoSingleton<UIManager>.Instance.Show<ShopPopup>(options);
        Debug.Log("OnClickGold");
    }

	protected void OnClickGameCenterl(GameObject go)
    {
        if (!MonoSingleton<UIManager>.Instance.IsTopView(GetViewName()) || lockButton)
            return;
        ParkUtils.PlayClickAction(_btnGameCenter_l.transform);
        ParkUtils.PlayClickSound(Consts.UIConstants.DefaultButtonSound);
        MonoSingleton<UIManager>.Instance.Show<GameCenterPopup>();
        Debug.Log("OnClickGameCenterl");
    }

    protected void OnClickAchievel(GameObject go)
    {
        if (!MonoSingleton<UIManager>.Instance.IsTopView(GetViewName()) || lockButton)
            return;
        ParkUtils.PlayClickAction(_btnAchieve_l.transform);
        ParkUtils.PlayClickSound(Consts.UIConstants.DefaultButtonSound);
        // Achievements, leaderboards, share and multiplay are not handled in this view; each one
        // is passed on to AdaptManager.
        MonoSingleton<AdaptManager>.Instance.SendAchivements();
        Debug.Log("OnClickAchievel");
    }

    protected void OnClickLeaderl(GameObject go)
    {
        if (!MonoSingleton<UIManager>.Instance.IsTopView(GetViewName()) || lockButton)
            return;
        ParkUtils.PlayClickAction(_btnLeader_l.transform);
        ParkUtils.PlayClickSound(Consts.UIConstants.DefaultButtonSound);
        MonoSingleton<AdaptManager>.Instance.SendLeaderboards();
        Debug.Log("OnClickLeaderl");
    }



    protected void OnClickMorel(GameObject go)
    {
        if (!MonoSingleton<UIManager>.Instance.IsTopView(GetViewName()) || lockButton)
            return;
        ParkUtils.PlayClickAction(_btnMore_l.transform);
        ParkUtils.PlayClickSound(Consts.UIConstants.DefaultButtonSound);

        // When MoreManager reports that its view is available, the More scene loads with index 0
        // in stage mode. Otherwise the request goes to AdaptManager.
        if (MoreManager.Instance.isMoreViewOk() == true)
        {
            MonoSingleton<SceneLoader>.Instance.SceneLoad("GameScene/MoreManager/MoreScene", 0, GameMode.GM_STAGE);
        }
        else
        {
            MonoSingleton<AdaptManager>.Instance.SendMoreGame();
        }



        Debug.Log("OnClickMorel");
    }


    protected void OnClickSharel(GameObject go)
    {
        if (!MonoSingleton<UIManager>.Instance.IsTopView(GetViewName()) || lockButton)
            return;
        ParkUtils.PlayClickAction(_btnShare_l.transform);
        ParkUtils.PlayClickSound(Consts.UIConstants.DefaultButtonSound);
        MonoSingleton<AdaptManager>.Instance.SendShare();
        Debug.Log("OnClickSharel");
    }

    protected void OnClickOptionl(GameObject go)
    {
        if (!MonoSingleton<UIManager>.Instance.IsTopView(GetViewName()) || lockButton)
            return;
        ParkUtils.PlayClickAction(_btnOption_l.transform);
        // An interstitial is requested after the click animation starts and before the options
        // popup opens.
        CytarenSdk.Instance.ShowInterstitial();
        ParkUtils.PlayClickSound(Consts.UIConstants.DefaultButtonSound);
        MonoSingleton<UIManager>.Instance.Show<GameOptionPopup>();
        Debug.Log("OnClickOptionl");
    }

    protected void OnClickShopr(GameObject go)
    {
        if (!MonoSingleton<UIManager>.Instance.IsTopView(GetViewName()) || lockButton)
            return;
        ParkUtils.PlayClickAction(_btnShop_r.transform);
        ParkUtils.PlayClickSound(Consts.UIConstants.DefaultButtonSound);
        Dictionary<string, object> options = new Dictionary<string, object>();
        options.Add("exit", new Consts.LambdaFunc(() =>
        {
            Refresh();
        }));
        options.Add("isGold", true);
        MonoSingleton<UIManager>.Instance.Show<ShopPopup>(options);
        Debug.Log("OnClickShopr");
    }

    protected void OnClickGarager(GameObject go)
    {
        if (!MonoSingleton<UIManager>.Instance.IsTopView(GetViewName()) || lockButton)
            return;
        // The go argument is the garage button's own object, set by the listener in SetChild, so
        // the effect lands on the same button the other handlers animate through their fields.
        ParkUtils.PlayClickAction(go.transform);
        ParkUtils.PlayClickSound(Consts.UIConstants.DefaultButtonSound);
        Dictionary<string, object> options = new Dictionary<string, object>();
        // Refresh is passed as the exit callback just as for the shop, but no "isGold" key is
        // added.
        options.Add("exit", new Consts.LambdaFunc(() =>
        {
            Refresh();
        }));
        MonoSingleton<UIManager>.Instance.Show<GaragePopup>(options);
        Debug.Log("OnClickGarager");
    }

    protected void OnClickChallenger(GameObject go)
    {
        if (!MonoSingleton<UIManager>.Instance.IsTopView(GetViewName()) || lockButton)
            return;
        ParkUtils.PlayClickAction(go.transform);
        ParkUtils.PlayClickSound(Consts.UIConstants.DefaultButtonSound);
        // Loads the scene path given by GameScene with index 0 in challenge mode.
        MonoSingleton<SceneLoader>.Instance.SceneLoad(GameScene.GetScenePath(), 0, GameMode.GM_CHALLENGE);
        Debug.Log("OnClickChallenger");
    }

    protected void OnClickMultir(GameObject go)
    {
        if (!MonoSingleton<UIManager>.Instance.IsTopView(GetViewName()) || lockButton)
            return;
        ParkUtils.PlayClickAction(go.transform);
        ParkUtils.PlayClickSound(Consts.UIConstants.DefaultButtonSound);
        MonoSingleton<AdaptManager>.Instance.SendMultiplay();
        Debug.Log("OnClickMultir");
    }
}
