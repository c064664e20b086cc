// Stand-in for the Unity engine: Camera, Renderer, Canvas, Animator and Animation, which hold values and draw nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

    public class Camera : Behaviour
    {
        public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
        public int cullingMask { get; set; } = -1;
        public float fieldOfView { get; set; } = 60f;
        public float farClipPlane { get; set; } = 1000f;

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float k = 2f * p.z * (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f) / Screen.height;
            return transform.position + transform.rotation * new Vector3((p.x - Screen.width / 2f) * k, (p.y - Screen.height / 2f) * k, p.z);
        }
    }

    public class Renderer : Component
    {
        Material _material;

        public Material material { get => _material ??= new Material { name = "Default-Material (Instance)" }; set => _material = value; }
    }

    public class MeshRenderer : Renderer { }

    public class Canvas : Behaviour { }

    public struct AnimatorStateInfo { }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        /// <summary>
        /// Only stores the value; unlike Unity, no state transition follows.
        /// </summary>
        public void SetBool(string name, bool value) => bools[name] = value;
        /// <summary>
        /// Always an empty state, whatever the layer; Unity reports the layer's current state.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo();
    }

    public class Animation : Behaviour { }
}
