/*
 * Shows the shop's gold page or item page with the player's gold, and closes on its button or the
 * back key. Initialize binds the children through SetChild, then reads the "isGold" and "exit"
 * options; closing only deactivates the popup, so the next Show reuses it and runs Initialize
 * again.
 */
using System.Collections.Generic;
using Consts;
using UnityEngine;
using UnityEngine.UI;

public class ShopPopup : ViewBase {
	protected Image _imgPopup = null;
	protected Text _lblGold = null;
	protected Button _btnClose = null;
	protected GameObject _pageGold = null;
	protected GameObject _pageItem = null;

	protected LambdaFunc _exitCallback;

	public static string GetViewName() {
		return "ShopPopup";
	}

	protected override void SetChild() {
		_imgPopup = transform.Find("imgPopup").GetComponent<Image>();
		_lblGold = _imgPopup.transform.Find("lblGold").GetComponent<Text>();
		_btnClose = _imgPopup.transform.Find("btnClose").GetComponent<Button>();
		_pageGold = _imgPopup.transform.Find("pageGold").gameObject;
		_pageItem = _imgPopup.transform.Find("pageItem").gameObject;
		// Clearing first stops a reused popup, whose SetChild runs again, from stacking close
		// listeners.
		_btnClose.onClick.RemoveAllListeners();
		_btnClose.onClick.AddListener(() => OnClickClose(_btnClose.gameObject));
	}

	public override void Initialize(Dictionary<string, object> options) {
		SetChild();
		// A missing isGold shows the item page; a value that is not a bool throws on the cast.
		bool isGold = options.ContainsKey("isGold") && (bool)options["isGold"];
		_pageGold.SetActive(isGold);
		_pageItem.SetActive(!isGold);
		_exitCallback = options.ContainsKey("exit") ? options["exit"] as LambdaFunc : null;
		_lblGold.text = MonoSingleton<MainManager>.Instance.GetUserGold().ToString();
	}

	public override void BackKeyAction() {
		OnClickClose(null);
	}

	protected void OnClickClose(GameObject go) {
		if (!UIManager.Instance.IsTopView(GetViewName()) || lockButton) {
			return;
		}
		ParkUtils.PlayClickAction(_btnClose.transform);
		ParkUtils.PlayClickSound(UIConstants.CancelButtonSound);
		UIManager.Instance.Hide(GetViewName(), false);
		if (_exitCallback != null)
			_exitCallback();
	}
}
