/*
 * Confirms leaving the app. Initialize shows the mid ad, binds the three buttons and sets the exit
 * message text. No and the back key hide the mid ad and close the popup. More leaves the popup
 * open and either loads a more scene or sends a more-games request through AdaptManager. Yes
 * requests an interstitial and ends the process.
 */
using System.Collections.Generic;
using Consts;
using UnityEngine;
using UnityEngine.UI;

public class ExitGamePopup : ViewBase {
	protected Image _imgBg = null;
	protected Image _imgPopup = null;
	protected Text _lblText = null;
	protected Button _btnNo = null;
	protected Button _btnMore = null;
	protected Button _btnYes = null;

	public static string GetViewName() {
		return "ExitGamePopup";
	}

	// Use this for initialization
	void Start() {

	}

	protected override void SetChild() {
		_imgBg = transform.Find("imgBg").GetComponent<Image>();
		_imgPopup = transform.Find("imgPopup").GetComponent<Image>();
		_lblText = _imgPopup.transform.Find("lblText").GetComponent<Text>();
		_btnNo = _imgPopup.transform.Find("btnNo").GetComponent<Button>();
		_btnMore = _imgPopup.transform.Find("btnMore").GetComponent<Button>();
		_btnYes = _imgPopup.transform.Find("btnYes").GetComponent<Button>();
		// Each button's listeners are cleared first so that reinitializing does not register a
		// handler twice.
		_btnNo.onClick.RemoveAllListeners();
		_btnNo.onClick.AddListener(() => OnClickNo(_btnNo.gameObject));
		_btnMore.onClick.RemoveAllListeners();
		_btnMore.onClick.AddListener(() => OnClickMore(_btnMore.gameObject));
		_btnYes.onClick.RemoveAllListeners();
		_btnYes.onClick.AddListener(() => OnClickYes(_btnYes.gameObject));

		SetChildManually();

	}

	private void SetChildManually() {
	}

	public override void Initialize(Dictionary<string, object> options) {
		AdaptManager.Instance.SendShowMidAd();
		SetChild();
		// The text is set after SetChild because _lblText is only assigned there.
		_lblText.text = TextManager.Instance.GetText(TextList.APP_EXIT);
	}

	public override void BackKeyAction() {
		AdaptManager.Instance.SendHideMidAd();
		ParkUtils.PlayClickSound(UIConstants.CancelButtonSound);
		UIManager.Instance.Hide(GetViewName(), false);
	}

	//--- button

	protected void OnClickNo(GameObject go) {
		// Same top-view and lockButton guard as the other buttons; a blocked click also leaves the
		// mid ad showing.
		if (!UIManager.Instance.IsTopView(GetViewName()) || lockButton) {
			return;
		}
		AdaptManager.Instance.SendHideMidAd();
		ParkUtils.PlayClickAction(_btnNo.transform);
		ParkUtils.PlayClickSound(UIConstants.CancelButtonSound);
		UIManager.Instance.Hide(GetViewName(), false);
	}

	protected void OnClickMore(GameObject go) {
		if (!UIManager.Instance.IsTopView(GetViewName()) || lockButton) {
			return;
		}
		ParkUtils.PlayClickAction(_btnMore.transform);
		ParkUtils.PlayClickSound(UIConstants.DefaultButtonSound);

		// The popup stays open on this path and the mid ad is not hidden, unlike the No path.
		if (MoreManager.Instance.isMoreViewOk()) {
			SceneLoader.Instance.SceneLoad("GameScene/MoreManager/MoreScene");
		} else {
			AdaptManager.Instance.SendMoreGame();
		}
	}

	protected void OnClickYes(GameObject go) {
		if (!UIManager.Instance.IsTopView(GetViewName()) || lockButton) {
			return;
		}
		ParkUtils.PlayClickAction(_btnYes.transform);
		CytarenSdk.Instance.ShowInterstitial();
		ParkUtils.PlayClickSound(UIConstants.DefaultButtonSound);
		Application.Quit();
		// The process is killed right after Application.Quit, so nothing after this call runs.
		System.Diagnostics.Process.GetCurrentProcess().Kill();
	}
}
