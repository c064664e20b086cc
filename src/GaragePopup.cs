/*
 * Shows the garage, with one button for each entry of MetaInfo.playerCarList. Initialize binds the
 * buttons through SetChild, keeps the optional exit callback and calls Refresh. Picking a car
 * stores its index in MainManager and refreshes again, and Refresh reads ownership and the chosen
 * index from MainManager each time.
 */
using System.Collections.Generic;
using Consts;
using UnityEngine;
using UnityEngine.UI;

public class GaragePopup : ViewBase {
	protected Image _imgPopup = null;
	protected Button _btnClose = null;
	protected List<Button> _btnCarList = new List<Button>();

	protected LambdaFunc _exitCallback;

	public static string GetViewName() {
		return "GaragePopup";
	}

	// Slot i (btnCar<i>) shows MetaInfo.playerCarList[i]: clickable when owned, its imgUse child shown when in use.
	protected override void SetChild() {
		_imgPopup = transform.Find("imgPopup").GetComponent<Image>();
		_btnClose = _imgPopup.transform.Find("btnClose").GetComponent<Button>();
		_btnClose.onClick.RemoveAllListeners();
		_btnClose.onClick.AddListener(() => OnClickClose(_btnClose.gameObject));
		// The list is emptied and the listeners removed first, so a second Initialize neither
		// duplicates buttons nor fires a click twice.
		_btnCarList.Clear();
		for (int i = 0; i < MetaInfo.playerCarList.Length; i++) {
			// Copies the loop variable, so each listener keeps its own slot and not the final
			// value of i.
			int index = i;
			Button btnCar = _imgPopup.transform.Find("btnCar" + i).GetComponent<Button>();
			btnCar.onClick.RemoveAllListeners();
			btnCar.onClick.AddListener(() => OnClickCar(index));
			_btnCarList.Add(btnCar);
		}
	}

	public override void Initialize(Dictionary<string, object> options) {
		SetChild();
		_exitCallback = options.ContainsKey("exit") ? options["exit"] as LambdaFunc : null;
		Refresh();
	}

	public void Refresh() {
		List<bool> carList = MonoSingleton<MainManager>.Instance.GetUserInfo().carList;
		for (int i = 0; i < _btnCarList.Count; i++) {
			// carList needs at least one entry for each button, or this indexing throws.
			_btnCarList[i].interactable = carList[i];
			_btnCarList[i].transform.Find("imgUse").gameObject.SetActive(i == MonoSingleton<MainManager>.Instance.GetCarIndex());
		}
	}

	public override void BackKeyAction() {
		OnClickClose(null);
	}

	protected void OnClickCar(int index) {
		// Clicks are ignored while another view is above this popup or buttons are locked.
		if (!UIManager.Instance.IsTopView(GetViewName()) || lockButton) {
			return;
		}
		ParkUtils.PlayClickAction(_btnCarList[index].transform);
		ParkUtils.PlayClickSound(UIConstants.DefaultButtonSound);
		MonoSingleton<MainManager>.Instance.SetCarIndex(index);
		Refresh();
	}

	protected void OnClickClose(GameObject go) {
		if (!UIManager.Instance.IsTopView(GetViewName()) || lockButton) {
			return;
		}
		ParkUtils.PlayClickAction(_btnClose.transform);
		ParkUtils.PlayClickSound(UIConstants.CancelButtonSound);
		// The popup is hidden before the exit callback runs.
		UIManager.Instance.Hide(GetViewName(), false);
		if (_exitCallback != null)
			_exitCallback();
	}
}
