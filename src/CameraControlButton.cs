using UnityEngine;

/// <summary>
/// Chooses the view the main camera follows: MainCameraTarget is moved onto one of CameraRoot's
/// cameras, or back to its own starting pose.
/// </summary>
public class CameraControlButton : MonoBehaviour
{
    private static readonly string[] _views = { null, "LeftCamera", "RightCamera", "BackCamera" };
    private int _view;
    private Transform _target;
    private Vector3 _homePosition;
    private Quaternion _homeRotation;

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
