/*
 * Shows the pause dialog and routes the player's choice back to the caller through callbacks
 * passed in the options dictionary. Initialize wires the widgets and stores the exit, retry and
 * continue callbacks and the multi flag. It then stops one sound effect, loads the sound and
 * control settings into the toggles, and shows a mid ad outside multi mode. Continue and the back
 * key hide the ad and the view, then run the continue callback. Exit and retry first ask for
 * confirmation through a yes/no MessagePopup and run their callback only on yes.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class GamePausePopup : ViewBase
{
    protected Image _imgBg;
    protected Image _imgPopup;
    protected Toggle _btnBgm;
    protected Image _background;
    protected Image _checkmark;
    protected Toggle _btnEff;
    protected Image _background2;
    protected Image _checkmark2;
    protected Button _btnExit;
    protected Button _btnRetry;
    protected Button _btnYes;
    protected ToggleGroup _togglePanel;
    protected Toggle _toggle1;
    protected Toggle _toggle2;
    /// <summary>
    /// The paths that use these callbacks invoke them directly, so a caller must pass the matching
    /// key for every path the player can reach.
    /// </summary>
    protected Consts.LambdaFunc _exitCallback;
    protected Consts.LambdaFunc _retryCallback;
    protected Consts.LambdaFunc _continueCallback;
    protected bool _isMultiMode;

    public static string GetViewName()
    {
        return "GamePausePopup";
    }
    void Start()
    {

    }

    /// <summary>
    /// Runs on every Initialize, so removing listeners before adding them keeps each control at one
    /// callback per showing. A missing child makes the chained GetComponent throw.
    /// </summary>
    protected override void SetChild()
    {
        _imgBg = transform.Find("imgBg").GetComponent<Image>();
        _imgPopup = transform.Find("imgPopup").GetComponent<Image>();
        _btnBgm = _imgPopup.transform.Find("btnBgm").GetComponent<Toggle>();
        _background = _btnBgm.transform.Find("Background").GetComponent<Image>();
        _checkmark = _background.transform.Find("Checkmark").GetComponent<Image>();
        _btnEff = _imgPopup.transform.Find("btnEff").GetComponent<Toggle>();
        _background2 = _btnEff.transform.Find("Background").GetComponent<Image>();
        _checkmark2 = _background2.transform.Find("Checkmark").GetComponent<Image>();
        _btnExit = _imgPopup.transform.Find("btnExit").GetComponent<Button>();
        _btnRetry = _imgPopup.transform.Find("btnRetry").GetComponent<Button>();
        _btnYes = _imgPopup.transform.Find("btnYes").GetComponent<Button>();
        _togglePanel = _imgPopup.transform.Find("TogglePanel").GetComponent<ToggleGroup>();
        _toggle1 = _togglePanel.transform.Find("Toggle1").GetComponent<Toggle>();
        _toggle2 = _togglePanel.transform.Find("Toggle2").GetComponent<Toggle>();

        _btnBgm.onValueChanged.RemoveAllListeners();
        _btnBgm.onValueChanged.AddListener((value) =>
        {
            OnClickBgm(_btnBgm.gameObject);
        });

        _btnEff.onValueChanged.RemoveAllListeners();
        _btnEff.onValueChanged.AddListener((value) =>
        {
            OnClickEff(_btnEff.gameObject);
        });

        _btnExit.onClick.RemoveAllListeners();
        _btnExit.onClick.AddListener(() =>
        {
            OnClickExit(_btnExit.gameObject);
        });

        _btnRetry.onClick.RemoveAllListeners();
        _btnRetry.onClick.AddListener(() =>
        {
            OnClickRetry(_btnRetry.gameObject);
        });

        _btnYes.onClick.RemoveAllListeners();
        _btnYes.onClick.AddListener(() =>
       {
           OnClickYes(_btnYes.gameObject);
       });
        SetChildManually();
    }

    void SetChildManually()
    {
        _toggle1.onValueChanged.RemoveAllListeners();
        _toggle1.onValueChanged.AddListener((value) =>
        {
            OnClickController1(_toggle1.gameObject);
        });

        _toggle2.onValueChanged.RemoveAllListeners();
        _toggle2.onValueChanged.AddListener((value) =>
        {
            OnClickController2(_toggle2.gameObject);
        });
    }

    public override void Initialize(Dictionary<string, object> options)
    {
        SetChild();

        // A key left out keeps the field's current value, and a value of the wrong type becomes
        // null through the as cast. "multi" is unboxed directly, so it must hold a bool.
        if (options.ContainsKey("exit"))
        {
            _exitCallback = options["exit"] as Consts.LambdaFunc;
        }

        if (options.ContainsKey("retry"))
        {
            _retryCallback = options["retry"] as Consts.LambdaFunc;
        }

        if (options.ContainsKey("continue"))
        {
            _continueCallback = options["continue"] as Consts.LambdaFunc;
        }

        if (options.ContainsKey("multi"))
        {
            _isMultiMode = (bool)options["multi"];
        }

        // Stops one sound effect, by its path, as the game pauses.
        MonoSingleton<AudioManager>.Instance.StopSFX("Sounds/SFX/Sn1");

        // Listeners are already attached, so any assignment that changes a toggle's state runs its
        // handler straight away.
        _btnBgm.isOn = MonoSingleton<MainManager>.Instance.GetAudioBgm();
        _btnEff.isOn = MonoSingleton<MainManager>.Instance.GetAudioEff();

        // Control type 0 turns on Toggle1 and type 1 turns on Toggle2; any other value assigns
        // both off.
        _toggle1.isOn = MonoSingleton<MainManager>.Instance.GetControlType() == 0;
        _toggle2.isOn = MonoSingleton<MainManager>.Instance.GetControlType() == 1;

        // The mid ad is requested only outside multi mode. Every path that leaves the dialog asks
        // for it to be hidden either way.
        if (!_isMultiMode)
        {
            MonoSingleton<AdaptManager>.Instance.SendShowMidAd();
        }
    }

    /// <summary>
    /// Runs without the top-view and lock checks that the click handlers use. The order is: hide
    /// the ad, hide the view, play the click sound, then run the continue callback.
    /// </summary>
    public override void BackKeyAction()
    {
        MonoSingleton<AdaptManager>.Instance.SendHideMidAd();
        MonoSingleton<UIManager>.Instance.Hide(GetViewName());
        ParkUtils.PlayClickSound(Consts.UIConstants.CancelButtonSound);
        _continueCallback.Invoke();
    }

    /// <summary>
    /// When switching turns the other toggle off, that toggle's handler also fires. The isOn check
    /// lets only the toggle that became on save its type, here 0.
    /// </summary>
    protected void OnClickController1(GameObject go)
    {
        if (!MonoSingleton<UIManager>.Instance.IsTopView(GetViewName()) || lockButton)
            return;

        if (!_toggle1.isOn)
            return;

        MonoSingleton<MainManager>.Instance.SetControlType(0);

        ParkUtils.PlayClickSound(Consts.UIConstants.DefaultButtonSound);
    }

    protected void OnClickController2(GameObject go)
    {
        if (!MonoSingleton<UIManager>.Instance.IsTopView(GetViewName()) || lockButton)
            return;

        if (!_toggle2.isOn)
            return;

        MonoSingleton<MainManager>.Instance.SetControlType(1);

        ParkUtils.PlayClickSound(Consts.UIConstants.DefaultButtonSound);
    }

    protected void OnClickBgm(GameObject go)
    {
        if (!MonoSingleton<UIManager>.Instance.IsTopView(GetViewName()) || lockButton)
            return;

        MonoSingleton<MainManager>.Instance.SetAudioBgm(_btnBgm.isOn);
        ParkUtils.PlayClickSound(Consts.UIConstants.DefaultButtonSound);
    }

    protected void OnClickEff(GameObject go)
    {
        if (!MonoSingleton<UIManager>.Instance.IsTopView(GetViewName()) || lockButton)
            return;

        MonoSingleton<MainManager>.Instance.SetAudioEff(_btnEff.isOn);
        ParkUtils.PlayClickSound(Consts.UIConstants.DefaultButtonSound);
    }

    /// <summary>
    /// Leaves the pause dialog open beneath a yes/no message. Yes hides the mid ad and runs the
    /// exit callback. No does nothing, so the player is back at the pause dialog.
    /// </summary>
    protected void OnClickExit(GameObject go)
    {
        if (!MonoSingleton<UIManager>.Instance.IsTopView(GetViewName()) || lockButton)
            return;

        ParkUtils.PlayClickAction(_btnExit.transform);

        ParkUtils.PlayClickSound(Consts.UIConstants.DefaultButtonSound);

        Dictionary<string, object> options = new Dictionary<string, object>();
        options.Add("type", MessagePopupType.MP_TYPE_YESNO);
        options.Add("msg", MonoSingleton<TextManager>.Instance.GetText(TextList.GAME_END));
        options.Add("ads", true);
        options.Add("yes", (Consts.LambdaFunc)(() =>
        {
            MonoSingleton<AdaptManager>.Instance.SendHideMidAd();
            _exitCallback.Invoke();
        }));
        options.Add("no", (Consts.LambdaFunc)(() =>
        {
        }));
        MonoSingleton<UIManager>.Instance.Show<MessagePopup>(options);
        Debug.Log("OnClickExit");
    }

    /// <summary>
    /// Same confirmation flow as exit, with the restart text and the retry callback.
    /// </summary>
    protected void OnClickRetry(GameObject go)
    {
        if (!MonoSingleton<UIManager>.Instance.IsTopView(GetViewName()) || lockButton)
            return;

        ParkUtils.PlayClickAction(_btnRetry.transform);

        ParkUtils.PlayClickSound(Consts.UIConstants.DefaultButtonSound);

        Dictionary<string, object> options = new Dictionary<string, object>();
        options.Add("type", MessagePopupType.MP_TYPE_YESNO);
        options.Add("msg", MonoSingleton<TextManager>.Instance.GetText(TextList.GAME_RESTART));
        options.Add("ads", true);
        options.Add("yes", (Consts.LambdaFunc)(() =>
        {
            MonoSingleton<AdaptManager>.Instance.SendHideMidAd();
            _retryCallback.Invoke();
        }));
        options.Add("no", (Consts.LambdaFunc)(() =>
        {
        }));
        MonoSingleton<UIManager>.Instance.Show<MessagePopup>(options);
        Debug.Log("OnClickRetry");
    }

    /// <summary>
    /// Continue shows an interstitial ad, hides the mid ad and closes the dialog, and only then
    /// runs the continue callback.
    /// </summary>
    protected void OnClickYes(GameObject go)
    {
        if (!MonoSingleton<UIManager>.Instance.IsTopView(GetViewName()) || lockButton)
            return;

        ParkUtils.PlayClickAction(_btnYes.transform);

        CytarenSdk.Instance.ShowInterstitial();

        ParkUtils.PlayClickSound(Consts.UIConstants.CancelButtonSound);
        MonoSingleton<AdaptManager>.Instance.SendHideMidAd();

        MonoSingleton<UIManager>.Instance.Hide(GetViewName());
        _continueCallback.Invoke();
        Debug.Log("OnClickYes");
    }
}
