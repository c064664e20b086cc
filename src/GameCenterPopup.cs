/*
 * Drives a slide-in side panel with a dimmed backdrop and six buttons. Initialize calls SetChild
 * to look up the children and rebind each click handler. It then slides the panel in, fades the
 * backdrop, and calls Refresh to show whichever of the sign-in or sign-out buttons matches
 * MainManager's signIn flag. Every handler, and the back key, acts only when this view is topmost
 * in UIManager and lockButton is clear. The background button, the Game Center button and the back
 * key slide the panel out and hide the view once the slide ends. The other four buttons send a
 * request to AdaptManager and leave the panel open.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class GameCenterPopup : ViewBase
{
    protected Button _btnBg;
    protected Image _imgPopup;
    protected Button _btnGameCenter;
    protected Button _btnMulti;
    protected Button _btnAchieve;
    protected Button _btnLeader;
    protected Button _btnSignIn;
    protected Button _btnSignOut;
    /// <summary>
    /// Duration in seconds shared by the slide and fade tweens, both when opening and when closing.
    /// </summary>
    protected float _aniTime = 0.5f;

    public static string GetViewName()
    {
        return "GameCenterPopup";
    }

    void Start()
    {
       
    }

    /// <summary>
    /// Children are found by fixed names, so a renamed or missing child makes Transform.Find return
    /// null and the chained GetComponent throw.
    /// </summary>
    protected override void SetChild()
    {
        _btnBg = transform.Find("btnBg").GetComponent<Button>();
        _imgPopup = transform.Find("imgPopup").GetComponent<Image>();
        _btnGameCenter = _imgPopup.transform.Find("btnGameCenter").GetComponent<Button>();
        _btnMulti = _imgPopup.transform.Find("btnMulti").GetComponent<Button>();
        _btnAchieve = _imgPopup.transform.Find("btnAchieve").GetComponent<Button>();
        _btnLeader = _imgPopup.transform.Find("btnLeader").GetComponent<Button>();
        _btnSignIn = _imgPopup.transform.Find("btnSignIn").GetComponent<Button>();
        _btnSignOut = _imgPopup.transform.Find("btnSignOut").GetComponent<Button>();

        // Initialize calls SetChild on every show, so clearing before adding keeps handlers from
        // stacking up and one click runs its handler once.
        _btnBg.onClick.RemoveAllListeners();
        _btnBg.onClick.AddListener(() =>
        {
            OnClickBg(_btnBg.gameObject);
        });

        _btnGameCenter.onClick.RemoveAllListeners();
        _btnGameCenter.onClick.AddListener(() =>
        {
            OnClickGameCenter(_btnGameCenter.gameObject);
        });

        _btnMulti.onClick.RemoveAllListeners();
        _btnMulti.onClick.AddListener(() =>
        {
            OnClickMulti(_btnMulti.gameObject);
        });

        _btnAchieve.onClick.RemoveAllListeners();
        _btnAchieve.onClick.AddListener(() =>
        {
            OnClickAchieve(_btnAchieve.gameObject);
        });

        _btnLeader.onClick.RemoveAllListeners();
        _btnLeader.onClick.AddListener(() =>
        {
            OnClickLeader(_btnLeader.gameObject);
        });

        _btnSignIn.onClick.RemoveAllListeners();
        _btnSignIn.onClick.AddListener(() =>
        {
            OnClickSignIn(_btnSignIn.gameObject);
        });

        _btnSignOut.onClick.RemoveAllListeners();
        _btnSignOut.onClick.AddListener(() =>
        {
            OnClickSignOut(_btnSignOut.gameObject);
        });

        SetChildManually();
    }

    void SetChildManually()
    {
        
    }

    public override void Initialize(Dictionary<string, object> options = null)
    {
        SetChild();

        // The opening animation starts only if no tween is already moving the panel, so a repeated
        // Initialize leaves a running slide alone; Refresh still runs either way.
        if (!DOTween.IsTweening(_imgPopup.transform))
        {
            // Blocks every click handler and the back key until the slide finishes; the OnComplete
            // callback clears it.
            lockButton = true;
            _imgPopup.transform.localPosition = new Vector3(-912f, 0, 0);
            // SetRelative turns the argument into an offset from the start: from -912 the offset
            // is -350 - (-912) = 562, so the panel always ends at x = -350.
            _imgPopup.transform.DOLocalMoveX(-350f - _imgPopup.transform.localPosition.x, _aniTime).SetRelative().OnComplete(() =>
            {
                lockButton = false;
            });

            // The backdrop starts fully transparent and fades to alpha 0.9375 over the same
            // duration as the slide.
            _btnBg.GetComponent<Image>().color = new Color(0, 0, 0, 0);
            _btnBg.GetComponent<Image>().DOFade(0.9375f, _aniTime);
        }

        Refresh();
    }

    /// <summary>
    /// Nothing happens unless this view is topmost and unlocked; if a tween is already moving the
    /// panel, only the cancel sound plays.
    /// </summary>
    public override void BackKeyAction()
    {
        if (MonoSingleton<UIManager>.Instance.IsTopView(GetViewName()) && !lockButton)
        {
            ParkUtils.PlayClickSound(Consts.UIConstants.CancelButtonSound);
            if (!DOTween.IsTweening(_imgPopup.transform))
            {
                _lockButton = true;
                // Offset -912 minus the current x always lands at -912, for example -562 from
                // -350; Hide runs only after the slide completes, so the view stays up during the
                // animation.
                _imgPopup.transform.DOLocalMoveX(-912f - _imgPopup.transform.localPosition.x, _aniTime).SetRelative().OnComplete(() =>
                {
                    MonoSingleton<UIManager>.Instance.Hide(GetViewName(), false);
                });

                _btnBg.GetComponent<Image>().DOFade(0, _aniTime);
            }
        }
    }

    /// <summary>
    /// Exactly one of the two sign buttons is active. The flag is read at call time, so the buttons
    /// follow a later sign-in change only after Refresh is called again.
    /// </summary>
    public void Refresh()
    {
        _btnSignIn.gameObject.SetActive(!MonoSingleton<MainManager>.Instance.signIn);
        _btnSignOut.gameObject.SetActive(MonoSingleton<MainManager>.Instance.signIn);
    }

    /// <summary>
    /// Takes the same closing path as the back key but also plays the click action; the log line
    /// runs even when a tween was already moving the panel.
    /// </summary>
    protected void OnClickBg(GameObject go)
    {
        if (MonoSingleton<UIManager>.Instance.IsTopView(GetViewName()) && !lockButton)
        {
            ParkUtils.PlayClickAction(_btnBg.transform);
            ParkUtils.PlayClickSound(Consts.UIConstants.CancelButtonSound);
            if (!DOTween.IsTweening(_imgPopup.transform))
            {
                _lockButton = true;
                _imgPopup.transform.DOLocalMoveX(-912f - _imgPopup.transform.localPosition.x, _aniTime).SetRelative().OnComplete(() =>
                {
                    MonoSingleton<UIManager>.Instance.Hide(GetViewName(), false);
                });

                _btnBg.GetComponent<Image>().DOFade(0, _aniTime);
            }
            Debug.Log("OnClickBg");
        }
    }

    /// <summary>
    /// Closes the panel exactly as the background does, with the cancel sound; it sends no request
    /// to AdaptManager.
    /// </summary>
    protected void OnClickGameCenter(GameObject go)
    {
        if (MonoSingleton<UIManager>.Instance.IsTopView(GetViewName()) && !lockButton)
        {
            ParkUtils.PlayClickAction(_btnGameCenter.transform);
            ParkUtils.PlayClickSound(Consts.UIConstants.CancelButtonSound);
            if (!DOTween.IsTweening(_imgPopup.transform))
            {
                _lockButton = true;
                _imgPopup.transform.DOLocalMoveX(-912f - _imgPopup.transform.localPosition.x, _aniTime).SetRelative().OnComplete(() =>
                {
                    MonoSingleton<UIManager>.Instance.Hide(GetViewName(), false);
                });

                _btnBg.GetComponent<Image>().DOFade(0, _aniTime);
            }

            Debug.Log("OnClickGameCenter");
        }
    }

    /// <summary>
    /// Unlike the background and Game Center buttons, these actions leave the popup open and play
    /// the default button sound instead of the cancel sound.
    /// </summary>
    protected void OnClickMulti(GameObject go)
    {
        if (MonoSingleton<UIManager>.Instance.IsTopView(GetViewName()) && !lockButton)
        {
            ParkUtils.PlayClickAction(_btnMulti.transform);
            ParkUtils.PlayClickSound(Consts.UIConstants.DefaultButtonSound);
            // There is no tween check here, unlike the closing handlers, so the request is sent as
            // soon as the guard passes.
            MonoSingleton<AdaptManager>.Instance.SendMultiplay();
            Debug.Log("OnClickMulti");
        }
    }

    protected void OnClickAchieve(GameObject go)
    {
        if (MonoSingleton<UIManager>.Instance.IsTopView(GetViewName()) && !lockButton)
        {
            ParkUtils.PlayClickAction(_btnAchieve.transform);
            ParkUtils.PlayClickSound(Consts.UIConstants.DefaultButtonSound);
            MonoSingleton<AdaptManager>.Instance.SendAchivements();
            Debug.Log("OnClickAchieve");
        }
    }

    protected void OnClickLeader(GameObject go)
    {
        if (MonoSingleton<UIManager>.Instance.IsTopView(GetViewName()) && !lockButton)
        {
            ParkUtils.PlayClickAction(_btnLeader.transform);
            ParkUtils.PlayClickSound(Consts.UIConstants.DefaultButtonSound);
            MonoSingleton<AdaptManager>.Instance.SendLeaderboards();
            Debug.Log("OnClickLeader");
        }
    }

    /// <summary>
    /// Refresh is not called here, so the sign-in and sign-out buttons do not swap until Refresh
    /// runs again.
    /// </summary>
    protected void OnClickSignIn(GameObject go)
    {
        if (MonoSingleton<UIManager>.Instance.IsTopView(GetViewName()) && !lockButton)
        {
            ParkUtils.PlayClickAction(_btnSignIn.transform);
            ParkUtils.PlayClickSound(Consts.UIConstants.DefaultButtonSound);
            MonoSingleton<AdaptManager>.Instance.SendSignIn();
            Debug.Log("OnClickSignIn");
        }
    }

    protected void OnClickSignOut(GameObject go)
    {
        if (MonoSingleton<UIManager>.Instance.IsTopView(GetViewName()) && !lockButton)
        {
            ParkUtils.PlayClickAction(_btnSignOut.transform);
            ParkUtils.PlayClickSound(Consts.UIConstants.DefaultButtonSound);
            MonoSingleton<AdaptManager>.Instance.SendSignOut();
            Debug.Log("OnClickSignOut");
        }
    }
}
