using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Chooses the view the main camera follows: MainCameraTarget is moved onto one of CameraRoot's
/// cameras, or back to its own starting pose. The player swipes the button's area to choose it.
/// </summary>
public class CameraControlButton : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler
{
    private static readonly string[] _views = { null, "LeftCamera", "RightCamera", "BackCamera" };
    private int _view;
    private Transform _target;
    private Vector3 _homePosition;
    private Quaternion _homeRotation;
    private Vector3 _pressPosition;

    public void OnPointerDown(PointerEventData eventData)
    {
        _pressPosition = ToUI(eventData);
    }

    public void OnDrag(PointerEventData eventData)
    {
        TutorialCameraCon(ToUI(eventData) - _pressPosition);
    }

    // Lifting the finger keeps the chosen view.
    public void OnPointerUp(PointerEventData eventData)
    {
    }

    // Screen pixels scaled to the 1280x720 UI, as GearButton does.
    private static Vector3 ToUI(PointerEventData eventData)
    {
        return new Vector2(eventData.position.x * 1280 / Screen.width, eventData.position.y * 720 / Screen.height);
    }

    // A swipe offset: sideways picks the left or right camera, up the back camera, else the start.
    public void TutorialCameraCon(Vector3 offset)
    {
        if (Mathf.Abs(offset.x) > Mathf.Abs(offset.y))
            _view = offset.x < 0 ? 1 : 2;
        else
            _view = offset.y > 0 ? 3 : 0;
        SetCameraTransform();
    }

    public void SetCameraTransform()
    {
        if (_target == null)
        {
            _target = GameObject.Find("MainCameraTarget").transform;
            _homePosition = _target.localPosition;
            _homeRotation = _target.localRotation;
        }
        Transform view = _view == 0 ? null : _target.parent.Find(_views[_view]);
        _target.localPosition = view == null ? _homePosition : view.localPosition;
        _target.localRotation = view == null ? _homeRotation : view.localRotation;
    }
}
