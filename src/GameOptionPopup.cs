/*
 * Drives a settings panel that slides in from the left over a darkening backdrop. Initialize looks
 * up the child widgets and wires their events through SetChild, starts the slide and fade, copies
 * the stored sound settings into the toggles and fills the labels through Refresh. Every handler
 * first checks that this view is on top and that lockButton is clear. lockButton is raised while
 * the opening tween runs and cleared when it completes. The backdrop, the game-option button and
 * the back key all run the same slide-out, which hides the view only when that tween finishes.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;

public class GameOptionPopup : ViewBase
{
    protected Button _btnBg;
    protected RawImage _imgPopup;
    protected Text _lblVersion;
    protected Text _lblSoundLic;
    protected Button _btnGameOption;
    protected Toggle _btnBgm;
    protected Toggle _btnEff;
    protected Button _btnFacebook;
    protected Button _btnYoutube;
    protected Button _btnReward;
    protected Text _lblReward;
    protected Button _btnReview;
    protected Button _btnHelp;
    protected Button _btnShare;
    protected Button _btnGdpr;
    /// <summary>
    /// Duration in seconds shared by the slide and the backdrop fade, so both finish together.
    /// </summary>
    protected float _aniTime = 0.5f;

    public static string GetViewName()
    {
        return "GameOptionPopup";
    }
    void Start()
    {

    }

    /// <summary>
    /// Each Find uses a fixed child name, so a missing child or component makes the chained
    /// GetComponent call throw a NullReferenceException. Listeners are removed before being added
    /// because Initialize calls this on every showing. Without the removal, each showing would
    /// stack one more callback per control.
    /// </summary>
    protected override void SetChild()
    {
        _btnBg = transform.Find("btnBg").GetComponent<Button>();
        _imgPopup = transform.Find("imgPopup").GetComponent<RawImage>();
        _lblVersion = _imgPopup.transform.Find("lblVersion").GetComponent<Text>();
        _lblSoundLic = _imgPopup.transform.Find("lblSoundLic").GetComponent<Text>();
        _btnGameOption = _imgPopup.transform.Find("btnGameOption").GetComponent<Button>();
        _btnBgm = _imgPopup.transform.Find("btnBgm").GetComponent<Toggle>();
        _btnEff = _imgPopup.transform.Find("btnEff").GetComponent<Toggle>();
        _btnFacebook = _imgPopup.transform.Find("btnFacebook").GetComponent<Button>();
        _btnYoutube = _imgPopup.transform.Find("btnYoutube").GetComponent<Button>();
        _btnReward = _imgPopup.transform.Find("btnReward").GetComponent<Button>();
        _lblReward = _btnReward.transform.Find("lblReward").GetComponent<Text>();
        _btnReview = _imgPopup.transform.Find("btnReview").GetComponent<Button>();
        _btnHelp = _imgPopup.transform.Find("btnHelp").GetComponent<Button>();
        _btnShare = _imgPopup.transform.Find("btnShare").GetComponent<Button>();
        _btnGdpr = _imgPopup.transform.Find("btnGdpr").GetComponent<Button>();

        _btnBg.onClick.RemoveAllListeners();
        _btnBg.onClick.AddListener(() =>
       {
           OnClickBg(_btnBg.gameObject);
       });

        _btnGameOption.onClick.RemoveAllListeners();
        _btnGameOption.onClick.AddListener(() =>
        {
            OnClickGameOption(_btnGameOption.gameObject);
        });

        _btnFacebook.onClick.RemoveAllListeners();
        _btnFacebook.onClick.AddListener(() =>
        {
            OnClickFacebook(_btnFacebook.gameObject);
        });

        _btnYoutube.onClick.RemoveAllListeners();
        _btnYoutube.onClick.AddListener(() =>
        {
            OnClickYoutube(_btnYoutube.gameObject);
        });

        _btnReward.onClick.RemoveAllListeners();
        _btnReward.onClick.AddListener(() =>
        {
            OnClickReward(_btnReward.gameObject);
        });

        _btnReview.onClick.RemoveAllListeners();
        _btnReview.onClick.AddListener(() =>
        {
            OnClickReview(_btnReview.gameObject);
        });

        _btnHelp.onClick.RemoveAllListeners();
        _btnHelp.onClick.AddListener(() =>
        {
            OnClickHelp(_btnHelp.gameObject);
        });

        _btnShare.onClick.RemoveAllListeners();
        _btnShare.onClick.AddListener(() =>
        {
            OnClickShare(_btnShare.gameObject);
        });

        _btnGdpr.onClick.RemoveAllListeners();
        _btnGdpr.onClick.AddListener(() =>
        {
            OnClickGdpr(_btnGdpr.gameObject);
        });
        SetChildManually();
    }

    /// <summary>
    /// The toggles are wired on onValueChanged rather than onClick, so these handlers also run when
    /// code assigns isOn, not only when the player taps.
    /// </summary>
    void SetChildManually()
    {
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
    }

    public override void Initialize(Dictionary<string, object> options)
    {
        SetChild();

		// Skipping when a tween is already running on the panel keeps a repeated Initialize from
		// restarting the slide partway through.
		if (!DOTween.IsTweening(_imgPopup.transform))
		{
            lockButton = true;

            // The move is relative: starting at x = -912, the offset is 0 - (-912) = 912, so the
            // panel ends at x = 0.
            _imgPopup.transform.localPosition = new Vector3(-912f, 0f, 0f);

            _imgPopup.transform.DOLocalMoveX(0f - _imgPopup.transform.localPosition.x, _aniTime).SetRelative().OnComplete(() => 
            {
                lockButton = false;
            });


            // The backdrop starts fully transparent, then fades to alpha 0.9375 over the same time
            // as the slide.
            _btnBg.GetComponent<Image>().color = new Color(0, 0, 0, 0);
            _btnBg.GetComponent<Image>().DOFade(0.9375f, _aniTime);
        }

        // When the slide has just started, lockButton is already raised. The onValueChanged
        // callbacks fired by these assignments then return early, so loading the stored values
        // neither saves them again nor plays a click sound.
        _btnBgm.isOn = MonoSingleton<MainManager>.Instance.GetAudioBgm();
        _btnEff.isOn = MonoSingleton<MainManager>.Instance.GetAudioEff();

        // Called before Refresh so the visibility checks there read the social-media value as it
        // stands after this call.
        MonoSingleton<MainManager>.Instance.ChangeSocialMedia();
        Refresh();
    }

	/// <summary>
	/// Does nothing while the panel is opening. The relative offset -912 - x always lands the panel
	/// at x = -912, whatever its current x; from 0, for example, it moves by -912. The view is
	/// hidden only in OnComplete, once the panel is off-screen.
	/// </summary>
	public override void BackKeyAction()
	{
		if (!MonoSingleton<UIManager>.Instance.IsTopView(GetViewName()) || lockButton)
			return;

		ParkUtils.PlayClickSound(Consts.UIConstants.CancelButtonSound);

        if (!DOTween.IsTweening(_imgPopup.transform))
		{
            _lockButton = true;

            _imgPopup.transform.DOLocalMoveX(-912f - _imgPopup.transform.localPosition.x, _aniTime).SetRelative().OnComplete(() =>
            {
                MonoSingleton<UIManager>.Instance.Hide(GetViewName());
            });
            _btnBg.GetComponent<Image>().DOFade(0f, _aniTime);
        }
	}

    /// <summary>
    /// A GetSocialMedia value of 0 shows only the YouTube button and 1 shows only Facebook; any
    /// other value hides both. The reward button's label carries the player's uuid.
    /// </summary>
    public void Refresh()
    {
        _btnGdpr.gameObject.SetActive(GdprManager.Instance.isGDPROptionBtnOn);
        _btnYoutube.gameObject.SetActive(MonoSingleton<MainManager>.Instance.GetSocialMedia() == 0);
        _btnFacebook.gameObject.SetActive(MonoSingleton<MainManager>.Instance.GetSocialMedia() == 1);
        _lblReward.text = MonoSingleton<MainManager>.Instance.uuid;
        _lblVersion.text = MonoSingleton<MainManager>.Instance.appVersion;
        _lblSoundLic.text = MonoSingleton<TextManager>.Instance.GetText(TextList.SOUND_LIC);
        _btnShare.gameObject.SetActive(true);
    }

    /// <summary>
    /// Reads isOn after the change, so the saved value is the toggle's new state.
    /// </summary>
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
    /// Same slide-out as BackKeyAction, plus a press animation on the backdrop. A tap during a
    /// running tween only plays the sound and logs.
    /// </summary>
    protected void OnClickBg(GameObject go)
    {
        if (!MonoSingleton<UIManager>.Instance.IsTopView(GetViewName()) || lockButton)
            return;

        ParkUtils.PlayClickAction(_btnBg.transform);

        ParkUtils.PlayClickSound(Consts.UIConstants.CancelButtonSound);

        if (!DOTween.IsTweening(_imgPopup.transform))
		{
            _lockButton = true;

            _imgPopup.transform.DOLocalMoveX(-912f - _imgPopup.transform.localPosition.x, _aniTime).SetRelative().OnComplete(() =>
            {
                MonoSingleton<UIManager>.Instance.Hide(GetViewName());
            });


            _btnBg.GetComponent<Image>().DOFade(0f, _aniTime);
        }
		Debug.Log("OnClickBg");
    }

    /// <summary>
    /// Closes the panel the same way a backdrop tap does.
    /// </summary>
    protected void OnClickGameOption(GameObject go)
    {
        if (!MonoSingleton<UIManager>.Instance.IsTopView(GetViewName()) || lockButton)
            return;

        ParkUtils.PlayClickAction(_btnGameOption.transform);

        ParkUtils.PlayClickSound(Consts.UIConstants.CancelButtonSound);
        if (!DOTween.IsTweening(_imgPopup.transform))
		{
            _lockButton = true;

            _imgPopup.transform.DOLocalMoveX(-912f - _imgPopup.transform.localPosition.x, _aniTime).SetRelative().OnComplete(() =>
            {
                MonoSingleton<UIManager>.Instance.Hide(GetViewName());
            });

            _btnBg.GetComponent<Image>().DOFade(0f, _aniTime);
        }
		Debug.Log("OnClickGameOption");
    }

    /// <summary>
    /// The Facebook, YouTube, reward, review, help and share handlers share one shape: guard, press
    /// animation, click sound, then a single AdaptManager request.
    /// </summary>
    protected void OnClickFacebook(GameObject go)
    {
        if (!MonoSingleton<UIManager>.Instance.IsTopView(GetViewName()) || lockButton)
            return;

        ParkUtils.PlayClickAction(_btnFacebook.transform);

        ParkUtils.PlayClickSound(Consts.UIConstants.DefaultButtonSound);

        MonoSingleton<AdaptManager>.Instance.SendFacebook();
        Debug.Log("OnClickFacebook");
    }

    protected void OnClickYoutube(GameObject go)
    {
        if (!MonoSingleton<UIManager>.Instance.IsTopView(GetViewName()) || lockButton)
            return;

        ParkUtils.PlayClickAction(_btnYoutube.transform);

        ParkUtils.PlayClickSound(Consts.UIConstants.DefaultButtonSound);

        MonoSingleton<AdaptManager>.Instance.SendYoutube();
        Debug.Log("OnClickYoutube");
    }

    protected void OnClickReward(GameObject go)
    {
        if (!MonoSingleton<UIManager>.Instance.IsTopView(GetViewName()) || lockButton)
            return;

        ParkUtils.PlayClickAction(_btnReward.transform);

        ParkUtils.PlayClickSound(Consts.UIConstants.DefaultButtonSound);

        MonoSingleton<AdaptManager>.Instance.SendReward();
        Debug.Log("OnClickReward");
    }

    protected void OnClickReview(GameObject go)
    {
        if (!MonoSingleton<UIManager>.Instance.IsTopView(GetViewName()) || lockButton)
            return;

        ParkUtils.PlayClickAction(_btnReview.transform);

        ParkUtils.PlayClickSound(Consts.UIConstants.DefaultButtonSound);

        // The review request is given the package name held by MainManager.
        MonoSingleton<AdaptManager>.Instance.SendReview(MonoSingleton<MainManager>.Instance.packageName);
        Debug.Log("OnClickReview");
    }

    protected void OnClickHelp(GameObject go)
    {
        if (!MonoSingleton<UIManager>.Instance.IsTopView(GetViewName()) || lockButton)
            return;

        ParkUtils.PlayClickAction(_btnHelp.transform);

        ParkUtils.PlayClickSound(Consts.UIConstants.DefaultButtonSound);

        MonoSingleton<AdaptManager>.Instance.SendHelp();
        Debug.Log("OnClickHelp");
    }

    protected void OnClickShare(GameObject go)
    {
        if (!MonoSingleton<UIManager>.Instance.IsTopView(GetViewName()) || lockButton)
            return;

        ParkUtils.PlayClickAction(_btnShare.transform);

        ParkUtils.PlayClickSound(Consts.UIConstants.DefaultButtonSound);

        MonoSingleton<AdaptManager>.Instance.SendShare();
        Debug.Log("OnClickShare");
    }

    /// <summary>
    /// Animates the button passed in rather than the field, then opens GdprPopup over this panel
    /// without closing it.
    /// </summary>
    protected void OnClickGdpr(GameObject go)
    {
        if (!MonoSingleton<UIManager>.Instance.IsTopView(GetViewName()) || lockButton)
            return;

        ParkUtils.PlayClickAction(go.transform);

        ParkUtils.PlayClickSound(Consts.UIConstants.DefaultButtonSound);

        MonoSingleton<UIManager>.Instance.Show<GdprPopup>();
        Debug.Log("OnClickGdpr");
    }
}
