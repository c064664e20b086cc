/*
 * Moves the object along its forward direction by _distance, hides it, waits _waitTime, shows it
 * again, and repeats forever. Update starts or pauses the looping sequence from _isRun, so
 * touching a Player-layer collider stops it.
 */
using UnityEngine;
using DG.Tweening;

public class CartObject : MonoBehaviour
{
    float _moveTime;
    Sequence _mySequence;
    
    public float _moveVelo = 1;
    public float _waitTime = 1;
    public float _distance = 1;

    bool _isRun = true;

    // Start is called before the first frame update
    void Start()
    {
        // Travel duration from speed, e.g. distance 4 and velocity 2 give 2 seconds.
        _moveTime = _distance / _moveVelo;

        Vector3 moveOffset = transform.forward * _distance;
        _mySequence = DOTween.Sequence();
        _mySequence.Append(transform.DOLocalMove(
                                moveOffset                               
                                , _moveTime)
                                .SetRelative()
                                .SetEase(Ease.InOutSine))
                    .AppendCallback(()=> {
                        // Deactivated right after the forward move; the zero relative move
                        // appended next then serves only as the wait before reactivation.
                        gameObject.SetActive(false);
                    })
                    .Append(transform.DOLocalMove(
                                Vector3.zero
                                , _waitTime)
                                .SetRelative()
                                .SetEase(Ease.Linear))
                    .AppendCallback(() => {
                        gameObject.SetActive(true);
                    })
                    .SetLoops( -1, LoopType.Restart);


    }

    private void Update()
    {
        if(_isRun)
        {
            if (!_mySequence.IsPlaying())
                _mySequence.Play();
        }
        else
        {
            if (_mySequence.IsPlaying())
                _mySequence.Pause();
        }
        

    }

    private void OnCollisionEnter(Collision collision)
    {
        if(collision.gameObject.layer == LayerMask.NameToLayer("Player"))
        {
            // Nothing here sets _isRun back to true, so Update keeps the sequence paused from then
            // on.
            _isRun = false;
        }
    }
}
