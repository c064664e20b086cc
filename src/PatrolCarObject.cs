/*
 * Drives a patrol car back and forth along its local forward axis. An endless tween sequence
 * waits, drives out by _distance, waits, and drives back, and on every tween update it turns the
 * wheels to match the car's position. Update pauses and resumes that sequence. The trigger
 * callbacks decide when it may run: a collider on the Player or PatrolStop layer stops the car,
 * and the car resumes once the collider has left and the delay has run out.
 */
using UnityEngine;
using DG.Tweening;

public class PatrolCarObject : MonoBehaviour
{
    public float _moveVelo = 1;
    public float _waitTime = 1;
    public float _distance = 1;

    private float _moveTime;
    private float _delayTime;
    private bool _isRun = true;
    private bool _isLive = true;

    private Sequence _mySequence;

    void Start()
    {
        // Gives the duration of each leg, for example a distance of 4 and a velocity of 2 make
        // each move 2 seconds.
        _moveTime = _distance / _moveVelo;
        
        // The offset is the local forward direction rotated by the car's local rotation and scaled
        // by _distance. The two legs use opposite relative offsets, so each loop ends where it
        // began.
        var tmpOffset = transform.localRotation * Vector3.forward * _distance;
        _mySequence = DOTween.Sequence()
                .AppendInterval(_waitTime)
                .Append(transform.DOLocalMove(tmpOffset, _moveTime).SetRelative().SetEase(Ease.InOutSine)).AppendInterval(_waitTime)
                .Append(transform.DOLocalMove(-tmpOffset, _moveTime).SetRelative().SetEase(Ease.InOutSine))
                .SetLoops(-1, LoopType.Restart).OnUpdate(() =>
                {
                    // The wheels are looked up among the children of the first child only, so the
                    // car needs at least one child.
                    foreach (Transform child in transform.GetChild(0))
                    {
                        if (child.name.CompareTo("Wheel_Front_L") == 0 || child.name.CompareTo("Wheel_Front_R") == 0 ||
                            child.name.CompareTo("Wheel_Rear_L") == 0 || child.name.CompareTo("Wheel_Rear_R") == 0)
                        {
                            // The wheel angle comes from the world position projected onto the
                            // car's yaw heading, which is x·sin(yaw) + z·cos(yaw). That value is
                            // scaled, then reduced with % 360, which keeps the sign of a negative
                            // value.
                            child.gameObject.transform.localEulerAngles = new Vector3(((transform.position.x * Mathf.Sin(transform.eulerAngles.y * Mathf.Deg2Rad) +
                            transform.position.z * Mathf.Cos(transform.eulerAngles.y * Mathf.Deg2Rad)) * 57 / 0.5f) % 360, 0, 0);
                        }
                    }
                });


    }

    void Update()
    {
        // The delay counts down each frame and never goes below zero.
        _delayTime = Mathf.Max(0, _delayTime - Time.deltaTime);
        // The sequence plays only while the car is allowed to run and no delay remains. In any
        // other case it is paused, so the car stops mid-leg and later resumes from that point.
        if (_isRun && _delayTime <= 0)
        {
            if (!_mySequence.IsPlaying())
            {
                _mySequence.Play();
            }
        }
        else
        {
            if (_mySequence.IsPlaying())
            {
                _mySequence.Pause();
            }
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == LayerMask.NameToLayer("Player") ||
            other.gameObject.layer == LayerMask.NameToLayer("PatrolStop"))
        {
            _isRun = false;
            // Arming the delay here means the car waits at least patrolCarDelay after the blocking
            // collider leaves.
            _delayTime = Consts.MetaInfo.patrolCarDelay;
        }
    }

    void OnTriggerStay(Collider other)
    {
        if (other.gameObject.layer == LayerMask.NameToLayer("Player") ||
            other.gameObject.layer == LayerMask.NameToLayer("PatrolStop"))
        {
            // Stay re-arms the delay on every physics step while the collider is inside. The
            // countdown therefore starts only once the collider has left.
            _isRun = false;
            _delayTime = Consts.MetaInfo.patrolCarDelay;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.layer == LayerMask.NameToLayer("Player") ||
            other.gameObject.layer == LayerMask.NameToLayer("PatrolStop"))
        {
            // Running is restored only while _isLive is set. The leftover delay still has to
            // expire before Update plays the sequence again.
            if (_isLive)
            {
                _isRun = true;
            }
        }
    }

    // The endless loop is killed with the car. A car destroyed before its Start has none.
    void OnDestroy()
    {
        if (_mySequence != null)
            _mySequence.Kill();
    }

    void OnCollisionEnter(Collision collision)
    {

    }
}
