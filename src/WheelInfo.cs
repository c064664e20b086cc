/*
 * Left and right wheel colliders with their meshes and three flags, serializable for Unity's
 * inspector.
 */
using System;
using UnityEngine;

[Serializable]
public class WheelInfo
{
    public WheelCollider leftWheel;
    public WheelCollider rightWheel;
    public GameObject leftWheelMesh;
    public GameObject rightWheelMesh;
    public bool steering;
    public bool motor;
    public bool reverseTurn;
}
