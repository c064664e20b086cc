/*
 * Shows a popup with one message in one of two layouts: a single confirm button for MP_TYPE_OK, or
 * Yes and No buttons for MP_TYPE_YESNO. Initialize wires the buttons and copies the type, text, ad
 * flag and three callbacks from the options dictionary, then Refrehs sets which buttons are shown
 * and fills the label. Each button, and the back key, hides the popup through UIManager before
 * running the matching callback.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class MessagePopup : ViewBase
{
    protected Image _imgBg;
    protected Image _imgPopup;
    protected Text _lblText;
    protected Button _btnNo;
    protected Button _btnYes;
    protected Button _btnYes2;
        
    protected bool _midAds;

    protected MessagePopupType _type;
    protected string _message;

    /// <summary>
    /// The callbacks are invoked directly, so the caller supplies "ok" for OK popups and both "yes"
    /// and "no" for yes/no popups.
    /// </summary>
    protected Consts.LambdaFunc _yesCallback;
    protected Consts.LambdaFunc _noCallback;
    protected Consts.LambdaFunc _okCallback;

    public static string GetViewName() { return "MessagePopup"; }

    void Start()
    {
    }

    protected override void SetChild() {
        _imgBg = transform.Find("imgBg").GetComponent<Image>();
        _imgPopup = transform.Find("imgPopup").GetComponent<Image>();
        _lblText = _imgPopup.transform.Find("lblText").GetComponent<Text>();
        _btnNo = _imgPopup.transform.Find("btnNo").GetComponent<Button>();
        _btnYes = _imgPopup.transform.Find("btnYes").GetComponent<Button>();
        _btnYes2 = _imgPopup.transform.Find("btnYes2").GetComponent<Button>();

        _btnNo.onClick.RemoveAllListeners();
        _btnNo.onClick.AddListener(() =>
        {
            OnClickNo(_btnNo.gameObject);
        });

        _btnYes.onClick.RemoveAllListeners();
        _btnYes.onClick.AddListener(() =>
        {
            OnClickYes(_btnYes.gameObject);
        });

        _btnYes2.onClick.RemoveAllListeners();
        _btnYes2.onClick.AddListener(() =>
        {
            OnClickYes2(_btnYes2.gameObject);
        });


        SetChildManually();
    }

    void SetChildManually() { }

    public override void Initialize(Dictionary<string, object> options)
    {
        SetChild();

        // A missing key leaves its field unchanged. "type", "msg" and "ads" use direct casts,
        // which throw InvalidCastException on a value of the wrong type, while the callbacks use
        // as and become null instead.
        if (options.ContainsKey("type"))
            _type = (MessagePopupType)options["type"];
        if (options.ContainsKey("msg"))
            _message = (string)options["msg"];
        if (options.ContainsKey("ads"))
            _midAds = (bool)options["ads"];
        if (options.ContainsKey("yes"))
            _yesCallback = options["yes"] as Consts.LambdaFunc;
        if (options.ContainsKey("no"))
            _noCallback = options["no"] as Consts.LambdaFunc;
        if (options.ContainsKey("ok"))
            _okCallback = options["ok"] as Consts.LambdaFunc;

        Refrehs();
    }

    public override void BackKeyAction()
    {
        // The back key mirrors the visible buttons: OK behaves like btnYes2, YESNO behaves like
        // btnNo with the cancel sound, and any other type does nothing. Unlike the click handlers,
        // it does not check IsTopView or lockButton.
        if (_type == MessagePopupType.MP_TYPE_OK)
        {
            MonoSingleton<UIManager>.Instance.Hide(GetViewName());
            ParkUtils.PlayClickSound(Consts.UIConstants.DefaultButtonSound);
            _okCallback();
        }
        else if (_type == MessagePopupType.MP_TYPE_YESNO)
        {
            MonoSingleton<UIManager>.Instance.Hide(GetViewName());
            ParkUtils.PlayClickSound(Consts.UIConstants.CancelButtonSound);
            _noCallback();
        }
    }

    protected void Refrehs()
    {
        if (_midAds)
            _imgPopup.transform.localPosition = new Vector3(0, 0, 0);
        else
            _imgPopup.transform.localPosition = new Vector3(0, 0, 0);

        // Only the two known types set visibility; any other type leaves the buttons as the prefab
        // or an earlier call left them.
        if (_type == MessagePopupType.MP_TYPE_OK)
        {
            _btnYes2.gameObject.SetActive(true);
            _btnYes.gameObject.SetActive(false);
            _btnNo.gameObject.SetActive(false);
        }
        else if (_type == MessagePopupType.MP_TYPE_YESNO)
        {
            _btnYes2.gameObject.SetActive(false);
            _btnYes.gameObject.SetActive(true);
            _btnNo.gameObject.SetActive(true);
        }
        _lblText.text = _message;
    }

    protected void OnClickNo(GameObject go)
    {
        if (!MonoSingleton<UIManager>.Instance.IsTopView(GetViewName()) || lockButton)
            return;
        ParkUtils.PlayClickAction(_btnNo.transform);
        ParkUtils.PlayClickSound(Consts.UIConstants.CancelButtonSound);
        // Because the popup is hidden first, the callback runs after this popup has been removed.
        MonoSingleton<UIManager>.Instance.Hide(GetViewName());
        _noCallback();
        Debug.Log("OnClickNo");
    }

    protected void OnClickYes(GameObject go)
    {
        if (!MonoSingleton<UIManager>.Instance.IsTopView(GetViewName()) || lockButton)
            return;
        ParkUtils.PlayClickAction(_btnYes.transform);
        // An interstitial is requested before the popup hides and the yes callback runs.
        CytarenSdk.Instance.ShowInterstitial();
        ParkUtils.PlayClickSound(Consts.UIConstants.DefaultButtonSound);
        MonoSingleton<UIManager>.Instance.Hide(GetViewName());
        _yesCallback();
        Debug.Log("OnClickYes");
    }

    protected void OnClickYes2(GameObject go)
    {
        if (!MonoSingleton<UIManager>.Instance.IsTopView(GetViewName()) || lockButton)
            return;
        ParkUtils.PlayClickAction(_btnYes2.transform);
        ParkUtils.PlayClickSound(Consts.UIConstants.DefaultButtonSound);
        MonoSingleton<UIManager>.Instance.Hide(GetViewName());
        _okCallback();
        Debug.Log("OnClickYes2");
    }
}
