/*
 * Shows a reward popup with a title and gold amount. Initialize binds the child widgets each time
 * it runs, then applies the optional "title", "gold" and "ok" entries. Pressing the button or the
 * back key hides the popup, then runs the ok callback.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class RewardPopup : ViewBase 
{
	protected Image _imgBg;
	protected Image _imgPopup;
	protected Text _lblTitle;
	protected Button _btnYes2;
	protected Image _imgGold;
	protected Text _lblGold;

	protected Consts.LambdaFunc _okCallback;

	public static string GetViewName()
	{
		return "RewardPopup";
	}

	// Use this for initialization
	void Start () {
	}

	protected override void SetChild()
	{
		_imgBg = transform.Find("imgBg").GetComponent<Image>();
		_imgPopup = transform.Find("imgPopup").GetComponent<Image>();

		_lblTitle = _imgPopup.transform.Find("lblTitle").GetComponent<Text>();
		_btnYes2 = _imgPopup.transform.Find("btnYes2").GetComponent<Button>();

		_imgGold = _imgPopup.transform.Find("imgGold").GetComponent<Image>();
		_lblGold = _imgPopup.transform.Find("lblGold").GetComponent<Text>();

		// Listeners are cleared first because SetChild runs on every Initialize, and repeated
		// calls would otherwise stack click handlers.
		_btnYes2.onClick.RemoveAllListeners();
		_btnYes2.onClick.AddListener(() => 
			{
				this.OnClickYes2(_btnYes2.gameObject);
			}
		);

		SetChildManually();
	}

	void SetChildManually()
	{
	}

	public override void Initialize(Dictionary<string, object> options)
	{
		SetChild();

		//options 초기화
		if (options.ContainsKey("title"))
		{
			_lblTitle.text = (string)options["title"];
		}
		if (options.ContainsKey("gold"))
		{
			// "gold" must hold a boxed int; any other type throws on the unboxing cast.
			_lblGold.text = ((int)options["gold"]).ToString();
		}
		if (options.ContainsKey("ok"))
		{
			// The "as" cast leaves the callback null when the entry has another type, so none is
			// run.
			_okCallback = options["ok"] as Consts.LambdaFunc;
		}
	}

	public override void BackKeyAction()
	{
		// The back key acts as the confirm button.
		this.OnClickYes2(null);
	}

	protected void OnClickYes2(GameObject go)
	{
        // Clicks are ignored unless this popup is the top view and buttons are not locked.
        if (MonoSingleton<UIManager>.Instance.IsTopView(GetViewName()) == false || lockButton == true)
            return;
        ParkUtils.PlayClickAction(_btnYes2.transform);
        CytarenSdk.Instance.ShowInterstitial();
		ParkUtils.PlayClickSound(Consts.UIConstants.DefaultButtonSound);
		// The popup is hidden before the callback runs.
		MonoSingleton<UIManager>.Instance.Hide(GetViewName(), false);

		if (_okCallback != null)
			_okCallback();
		Debug.Log("OnClickYes2");
	}
}
