/*
 * A popup with one confirm button. Initialize binds its child widgets, and pressing the button or
 * the back key hides the popup through UIManager. The button also requests an interstitial ad
 * before hiding.
 */
using System.Collections.Generic;
using Consts;
using UnityEngine;
using UnityEngine.UI;

public class EveryDayPopup : ViewBase {
	protected Image _imgBg = null;
	protected Image _imgPopup = null;
	protected Image _imgTitle = null;
	protected Button _btnYes2 = null;
	protected Image _imgGold = null;
	protected Text _lblGold = null;

	public static string GetViewName() {
		return "EveryDayPopup";
	}

	// Use this for initialization
	void Start() {

	}

	/// <summary>
	/// Child objects are found by exact name, with imgPopup's children looked up under that popup,
	/// so renaming one in the hierarchy breaks this lookup.
	/// </summary>
	protected override void SetChild() {
		_imgBg = transform.Find("imgBg").GetComponent<Image>();
		_imgPopup = transform.Find("imgPopup").GetComponent<Image>();
		_imgTitle = _imgPopup.transform.Find("imgTitle").GetComponent<Image>();
		_btnYes2 = _imgPopup.transform.Find("btnYes2").GetComponent<Button>();
		_imgGold = _imgPopup.transform.Find("imgGold").GetComponent<Image>();
		_lblGold = _imgPopup.transform.Find("lblGold").GetComponent<Text>();
		// Listeners are cleared before adding so that repeated Initialize calls do not stack
		// duplicate click handlers.
		_btnYes2.onClick.RemoveAllListeners();
		_btnYes2.onClick.AddListener(() => OnClickYes2(_btnYes2.gameObject));

		SetChildManually();

	}

	private void SetChildManually() {
	}

	public override void Initialize(Dictionary<string, object> options) {
		SetChild();
	}

	public override void BackKeyAction() {
		ParkUtils.PlayClickSound(UIConstants.CancelButtonSound);
		UIManager.Instance.Hide(GetViewName(), false);
	}

	//--- button

	protected void OnClickYes2(GameObject go) {
		// Ignores clicks unless this popup is the top view and buttons are unlocked, so a covered
		// popup cannot react.
		if (!UIManager.Instance.IsTopView(GetViewName()) || lockButton) {
			return;
		}
		ParkUtils.PlayClickAction(_btnYes2.transform);
		CytarenSdk.Instance.ShowInterstitial();
		ParkUtils.PlayClickSound(UIConstants.DefaultButtonSound);
		UIManager.Instance.Hide(GetViewName(), false);
		Debug.Log("OnClickYes2");
	}

}
