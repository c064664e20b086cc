/*
 * Plays a scripted hand-gesture demonstration for one tutorial stage, then hides the popup and
 * calls the exit callback. Initialize reads the stage number, target position and callback from
 * the options, binds the child images, and builds one DOTween sequence per animated stage. The
 * sequence's update callbacks feed the hand's motion to the camera control button and copy the
 * camera target's pose onto the tracking camera. Stages 2 and 4 skip the animation and exit at
 * once.
 */
using LitJson;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class TutorialPopup : ViewBase
{
	protected Image _imgBg;
	protected Image _imgSideArrow;
	protected Image _imgSteeringArrow;
	protected Image _imgHand;
	protected Image _imgHandle;

	protected int _stageNum;
	protected Vector3 _targetPos;
	/// <summary>
	/// Read with `as`, so a missing key or a value of another type leaves this null, and every
	/// handled stage invokes it.
	/// </summary>
	protected Consts.LambdaFunc _exitCallback;

	static public string GetViewName() { return "TutorialPopup"; }

	void Start()
	{
	}

	protected override void SetChild()
	{
		// Each of the five children must exist under this transform by exact name, or GetComponent
		// is called on null.
		_imgBg = transform.Find("imgBg").GetComponent<Image>();
		_imgSideArrow = transform.Find("imgSideArrow").GetComponent<Image>();
		_imgSteeringArrow = transform.Find("imgSteeringArrow").GetComponent<Image>();
		_imgHand = transform.Find("imgHand").GetComponent<Image>();
		_imgHandle = transform.Find("imgHandle").GetComponent<Image>();

		SetChildManually();
	}

	private void SetChildManually()
	{
	}

	public override void Initialize(Dictionary<string, object> options)
	{
		if (options.ContainsKey("stageNum"))
		{
			// These are unboxing casts, so the option must be a boxed int, not a long or float.
			// Absent keys keep the field's earlier value.
			_stageNum = (int)options["stageNum"];
		}

		if (options.ContainsKey("targetPos"))
		{
			_targetPos = (Vector3)options["targetPos"];
		}

		if (options.ContainsKey("exit"))
		{
			_exitCallback = options["exit"] as Consts.LambdaFunc;
		}

		SetChild();
		var cameraCon = GameObject.Find("btnCameraControl").GetComponent<CameraControlButton>();
		var cameraTraking = GameObject.Find("MainCamera").GetComponent<CameraTraking>();
		var mainCameraTarget = GameObject.Find("MainCameraTarget");
		// One sequence shared by all branches. Stages with no animation leave it empty.
		var seq = DOTween.Sequence();

		if (_stageNum == 1)
        {
			_imgSteeringArrow.gameObject.SetActive(false);
			_imgHandle.gameObject.SetActive(false);
			_imgSideArrow.transform.localPosition = _targetPos;
			// The hand rests 10 units down and right of the target, so each gesture begins with it
			// sliding onto the target like a press.
			_imgHand.transform.localPosition = _targetPos + Vector3.down * 10f + Vector3.right * 10f;

			// The camera control receives the hand's offset from the target each frame, simulating
			// a drag. For example, the move to 150 left feeds offsets from (0,0,0) to (-150,0,0).
			cameraCon.TutorialCameraCon(Vector3.zero);
			seq.Append(_imgHand.transform.DOLocalMove(_targetPos, 0.5f));
			seq.AppendInterval(0.1f);
			seq.Append(_imgHand.transform.DOLocalMove(_targetPos + Vector3.left * 150f, 0.5f).OnUpdate(()=>
			{
				cameraCon.TutorialCameraCon(_imgHand.transform.localPosition - _targetPos);
			}));
			seq.Append(_imgHand.transform.DOLocalMove(_targetPos + Vector3.right * 150f, 0.5f).OnUpdate(() =>
			{
				cameraCon.TutorialCameraCon(_imgHand.transform.localPosition - _targetPos);
			}));
			seq.Append(_imgHand.transform.DOLocalMove(_targetPos, 0.5f).OnUpdate(() =>
			{
				cameraCon.TutorialCameraCon(_imgHand.transform.localPosition - _targetPos);
			}));
			seq.Append(_imgHand.transform.DOLocalMove(_targetPos + Vector3.down * 10f + Vector3.right * 10f, 0.5f));
            seq.AppendInterval(0.1f);
            // A zero-duration rotation sets the side arrow's z angle to 90 between the horizontal
            // drag and the vertical one.
            seq.Append(_imgSideArrow.transform.DOLocalRotate(new Vector3(0f, 0f, 90f), 0f));
			seq.Append(_imgHand.transform.DOLocalMove(_targetPos, 0.5f));
			seq.AppendInterval(0.1f);
			seq.Append(_imgHand.transform.DOLocalMove(_targetPos + Vector3.up * 150f, 0.5f).OnUpdate(() =>
			{
				cameraCon.TutorialCameraCon(_imgHand.transform.localPosition - _targetPos);
			}));
			seq.Append(_imgHand.transform.DOLocalMove(_targetPos + Vector3.down * 150f, 0.5f).OnUpdate(() =>
			{
				cameraCon.TutorialCameraCon(_imgHand.transform.localPosition - _targetPos);
			}));
			seq.Append(_imgHand.transform.DOLocalMove(_targetPos, 0.5f).OnUpdate(() =>
			{
				cameraCon.TutorialCameraCon(_imgHand.transform.localPosition - _targetPos);
			}));
			seq.Append(_imgHand.transform.DOLocalMove(_targetPos + Vector3.down * 10f + Vector3.right * 10f, 0.5f));
			seq.AppendInterval(0.1f);
			// Unscaled time keeps the demo running even when Time.timeScale is zero. The tracking
			// camera follows the target object every tick.
			seq.SetUpdate(true).OnUpdate(() =>
			{
				cameraTraking.transform.position = mainCameraTarget.transform.position;
				cameraTraking.transform.rotation = mainCameraTarget.transform.rotation;
			}).OnComplete(() =>
			{
				MonoSingleton<UIManager>.Instance.Hide(GetViewName());
				_exitCallback();
			});
		}

		if (_stageNum == 2)
        {
			MonoSingleton<UIManager>.Instance.Hide(GetViewName());
			_exitCallback();
		}

		if (_stageNum == 3)
        {
			_imgSideArrow.gameObject.SetActive(false);
			_imgHandle.transform.localPosition = _targetPos;
			_imgSteeringArrow.transform.localPosition = _targetPos + Vector3.up * 100f;
			_imgHand.transform.localPosition = _targetPos;

			// In radians, about 150° and 30°. The hand sweeps a 160-unit arc above the target,
			// starting near (-138.6, 80) and ending near (138.6, 80) relative to it.
			float angle = 2.6179938f;
			float angle2 = 0.5235988f;
			cameraTraking.transform.position = mainCameraTarget.transform.position;
			cameraTraking.transform.rotation = mainCameraTarget.transform.rotation;
			seq.Append(
				DOTween.To(()=> { return angle; }, x=> { angle = x; }, angle2 , 0.8f).SetEase(Ease.InQuad).Play()
				.OnUpdate(() =>
				{
					_imgHand.transform.localPosition = _targetPos + new Vector3(Mathf.Cos(angle), Mathf.Sin(angle)) * 160f;
					cameraTraking.transform.position = mainCameraTarget.transform.position;
					cameraTraking.transform.rotation = mainCameraTarget.transform.rotation;
				})
			).AppendInterval(0.3f)
			.SetLoops(2).SetUpdate(true).OnComplete(() =>
			{
				MonoSingleton<UIManager>.Instance.Hide(GetViewName());
				_exitCallback();
			});
		}

		if (_stageNum == 4)
		{
			MonoSingleton<UIManager>.Instance.Hide(GetViewName());
			_exitCallback();
		}
	}

	/// <summary>
	/// Left empty, so the back key cannot cut the demo short.
	/// </summary>
	public override void BackKeyAction()
	{
	}
}
