/*
 * Replays a recorded car run as a ghost. SetCar creates the three tween sequences and spawns a car
 * prefab under this object, giving it the ghost layer and material. SetCar must therefore run
 * before SetAnimation. SetAnimation is then called once per step with a frame index and tweens
 * position, rotation and the car's child wheels toward that recorded frame. It returns 2 or 3 once
 * the recorded clear or game-over frame is reached, 1 while the frame lies inside the recording,
 * and 0 past its end.
 */
using UnityEngine;
using DG.Tweening;
using System.Linq;
using Consts;

public class GhostObject : MonoBehaviour
{
    int _frame = 0;
    Sequence _seqPos, _seqRot, _seqTire;
    float _moveDistance;
    GameObject _carObject;
    int _carIndex = -1;
    RecordCar _recordCar = new RecordCar();

    public void SetRecordCar(RecordCar recordCar)
    {
        _recordCar = recordCar;
    }

    public RecordCar GetRecordCar()
    {
        return _recordCar;
    }

    public void SetCar(int carIndex)
    {
        _seqPos = DOTween.Sequence();
        _seqRot = DOTween.Sequence();
        _seqTire = DOTween.Sequence();
        _carIndex = carIndex;
        if (_carIndex == -1)
        {
            // An index of -1 picks one of the first four cars at random, because the integer
            // Random.Range excludes its maximum.
            _carIndex = Random.Range(0, 4);
        }
        string carName = MetaInfo.playerCarList[_carIndex];
        _carObject = GameObject.Instantiate(Resources.Load<GameObject>("Prefabs/InGame/Object/" + carName), transform);
        Material material = Resources.Load<Material>("Materials/Cars_Ghost");
        _carObject.layer = LayerMask.NameToLayer("Ghost");
        _carObject.GetComponent<Renderer>().material = material;
        // The child named Shadow keeps its own layer and material, and every other child turns
        // ghost.
        foreach (Transform child in _carObject.transform)
        {
            if(child.name.CompareTo("Shadow") == 0)
            {
                continue;
            }
            child.gameObject.layer = LayerMask.NameToLayer("Ghost");
            child.GetComponent<Renderer>().material = material;
        }
    }

    public int SetAnimation(int frame, float animationTime)
    {
        int result = 0;
        // Completing unfinished tweens snaps the car to the previous target, so each new step
        // starts from a settled pose.
        if (_seqPos.IsPlaying()) _seqPos.Complete();
        if (_seqRot.IsPlaying()) _seqRot.Complete();
        if (_seqTire.IsPlaying()) _seqTire.Complete();
        // The clear frame is checked first, so when both end frames have been reached the result
        // is 2.
        if (_recordCar.gameClearFrame != -1 && _recordCar.gameClearFrame <= frame) return 2;
        if (_recordCar.gameOverFrame != -1 && _recordCar.gameOverFrame <= frame) return 3;
        
        int tempFrame;
        if (_recordCar.listPosition.Count > frame)
        {
            tempFrame = frame;
            result = 1;
        }
        else
        {
            // Past the end the car holds the last recorded frame, and the result stays 0.
            tempFrame = _recordCar.listPosition.Count - 1;
        }

        // Only the part of the movement along the car's facing counts, so sideways or backward
        // motion adds little or a negative amount.
        _moveDistance += Vector3.Dot((_recordCar.listPosition[tempFrame] - this.transform.position), transform.forward);
        _seqPos.Append(transform.DOMove(_recordCar.listPosition[tempFrame], animationTime).SetEase(Ease.Linear));
        _seqPos.Play();

        foreach (Transform tire in _carObject.transform)
        {
            if (tire.name.CompareTo("Shadow") == 0)
            {
                continue;
            }
            // Each wheel spins about local X in proportion to forward travel. For example, 0.5
            // units forward adds 57 degrees.
            _seqTire.Join(tire.gameObject.transform.DOLocalRotate(new Vector3(Vector3.Dot((_recordCar.listPosition[tempFrame] - this.transform.position), transform.forward) * 114, 0, 0), animationTime, RotateMode.LocalAxisAdd).SetEase(Ease.Linear));
        }
        _seqTire.Play();
        _seqRot.Append(transform.DORotate(_recordCar.listEulerAngles[tempFrame], animationTime).SetEase(Ease.Linear));
        _seqRot.Play();
        return result;
    }
}
