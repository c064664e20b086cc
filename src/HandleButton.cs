/*
 * Turns pointer drags into a clamped z-rotation of this object, like a steering wheel, and eases
 * it back to zero when no drag is active. Pointer-down stores the touch vector from the object's
 * center. Each drag adds the signed angle between that stored vector and the new one, then
 * replaces it. Update keeps easing the angle toward zero while not handling, and GetAngle exposes
 * the current value.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class HandleButton : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler
{
    /// <summary>
    /// Accumulated rotation in degrees, not wrapped to 360, so it can track up to one and a half
    /// turns either way.
    /// </summary>
    private float _RotZ = 0;
    public Vector2 _point;

    private bool _isHandling = false;

    /// <summary>
    /// Return speed in degrees per second, scaled by frame time in Update.
    /// </summary>
    private float _toZeroVelocity = 100f;

    private void Update()
    {
        SetRotateToZero(Time.deltaTime * _toZeroVelocity);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (Time.timeScale == 0f)
            return;

        _isHandling = true;

        Rect rect = MonoSingleton<UIManager>.Instance.uiRootTransform.GetComponent<RectTransform>().rect;

        // 터치 포지션을 af화된 좌표로 변환해줌 // 좌하단이 0, 0
        Vector2 touchPosition = eventData.position + new Vector2(-Screen.width / 2f, -Screen.height / 2f);
        Vector2 center = new Vector2(transform.position.x, transform.position.y) + new Vector2(-640, -360);
        // Scales the centered screen position to the UI root rect's size; with a 1920x1080 screen
        // and a 1280x720 rect, a touch at (1920,1080) becomes (960,540), then (640,360).
        Vector2 afTouchPosition = new Vector2(touchPosition.x * rect.width / Screen.width, touchPosition.y * rect.height / Screen.height);
        _point = afTouchPosition - center;

        // Touches within 50 units of the center play a sound instead of starting a drag.
        if (_point.magnitude < 50f)
        {
            _isHandling = false;
            MonoSingleton<AudioManager>.Instance.PlaySFX("Sounds/SFX/Sn26");
        }
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (Time.timeScale == 0f)
            return;

        Camera cam = GameObject.Find("UICamera").GetComponent<Camera>();
        Vector3 oPos = cam.ScreenToWorldPoint(new Vector3(0, 0, 1000));
        Debug.Log(oPos);

        if (_isHandling)
        {
            // 터치 포지션을 af화된 좌표로 변환해줌 // 좌하단이 0, 0
            Vector2 touchPosition = eventData.position + new Vector2(-Screen.width / 2f, -Screen.height / 2f);
            Vector2 center = new Vector2(transform.position.x, transform.position.y) + new Vector2(-640, -360);

            Rect rect = MonoSingleton<UIManager>.Instance.uiRootTransform.GetComponent<RectTransform>().rect;

            Vector2 afTouchPosition = new Vector2(touchPosition.x * rect.width / Screen.width, touchPosition.y * rect.height / Screen.height);

            // center 기준으로 클릭 또는 드래그 한 포지션을 새로 구해줌.
            Vector2 point = afTouchPosition - center;

            // 기존 point와 변화된 point 간의 각도를 angle에 넣어준다.
            float angle = Vector2.Angle(_point, point);

            // cross 외적을 구해서 그 값이 + 이면 시계방향, - 이면 반시계 방향으로 돌아가 있는것을 이용하여
            // 회전을 제어
            float sign = (Vector2.Dot(new Vector2(-_point.y, _point.x), point) >= 0) ? 1 : -1;

            // 회전
            _RotZ += angle * sign;

            // Vector2.Angle is unsigned (0 to 180), so the sign from the dot with _point's
            // perpendicular picks the direction; the clamp then caps the total at plus or minus
            // 540 degrees.
            _RotZ = Mathf.Clamp(_RotZ, -540.0f, 540.0f);

            // Keeping the latest vector makes each drag add only its own increment, so a turn past
            // 180 degrees keeps accumulating instead of wrapping.
            _point = point;

            transform.localRotation = Quaternion.Euler(0, 0, _RotZ);
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (eventData == null)
        {
            _isHandling = false;
            return;
        }
        if (Time.timeScale == 0f)
        {
            _isHandling = false;
            return;
        }
        _isHandling = false;
    }

    public float GetAngle()
    {
        return _RotZ;
    }

    public void SetRotateToZero(float angle)
    {
        if (!_isHandling)
        {
            // Steps toward zero, and the clamp stops at zero without overshooting: from -3 with a
            // step of 5, -3+5=2 clamps to 0.
            if (_RotZ < 0)
                _RotZ = Mathf.Clamp(_RotZ + angle, -540f, 0);
            else
                _RotZ = Mathf.Clamp(_RotZ - angle, 0, 540);

            transform.localRotation = Quaternion.Euler(0, 0, _RotZ);
        }
    }

    public void SetToZeroVelocity(float velocity)
    {
        _toZeroVelocity = velocity;
    }
}
