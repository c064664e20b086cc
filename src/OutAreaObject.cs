/*
 * A component whose Start and Update methods are empty, so it adds no behaviour.
 */
using UnityEngine;
using DG.Tweening;

public class OutAreaObject : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {
        
    }
}
