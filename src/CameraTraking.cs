/*
 * Moves this object onto the transform of an object named MainCameraTarget on each physics step,
 * either easing toward it or snapping to it. SetImmidiatly chooses snapping.
 */
using UnityEngine;

public class CameraTraking : MonoBehaviour
{
    // 追従対象のオブジェクト
    private GameObject _targetObject;
    // 即時対応化
    private bool _isImmidiatly;
    // 追跡するか
    private bool _isTracking = true;

    /// <summary>
    /// 初回フレーム更新直前に呼ばれる
    /// </summary>
    void Start() {

    }

    /// <summary>
    /// 追従を設定
    /// </summary>
    /// <param name="isTracking">追従するか</param>
    public void SetTracking(bool isTracking) {
        _isTracking = isTracking;
    }

    /// <summary>
    /// 即時導入を設定
    /// </summary>
    /// <param name="isImmidiatly">即時導入にするか</param>
    public void SetImmidiatly(bool isImmidiatly) {
        _isImmidiatly = isImmidiatly;
    }

    /// <summary>
    /// 物理演算更新(重めのため少なめに計算)
    /// </summary>
    void FixedUpdate() {
        // 追従オブジェクトの取得
        if (_targetObject == null) {
            // The name lookup repeats every step until a match exists, and the result is then
            // cached.
            _targetObject = GameObject.Find("MainCameraTarget");
        }
        // Until a target exists, the object stays where it is.
        if (_targetObject == null) return;

        // 即時以外の場合
        if (!_isImmidiatly && Vector3.Distance(transform.position, _targetObject.transform.position) > 0.0001f) {
            // プレイヤーに緩やかに追従
            this.transform.position = Vector3.Lerp(this.transform.position, _targetObject.transform.position, Time.deltaTime * 5);
            // Each step closes a fixed share of the gap: at a 0.02 s step it closes 10%.
            this.transform.rotation = Quaternion.Lerp(this.transform.rotation, _targetObject.transform.rotation, Time.deltaTime * 5);
        }
        else {
            // プレイヤーにぴったり
            this.transform.position = _targetObject.transform.position;
            // This branch runs in immediate mode or once the gap is within 0.0001, ending the
            // easing with an exact match.
            this.transform.rotation = _targetObject.transform.rotation;
        }
    }
}
