// Stand-in for the Unity engine: physics components that only hold values (nothing is simulated).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        Vector3 force;
        public Vector3 velocity { get; set; }
        public Vector3 centerOfMass { get; set; }
        public bool useGravity { get; set; } = true;

        /// <summary>
        /// The force is only summed and never applied; Unity changes the body's velocity in the
        /// physics step.
        /// </summary>
        public void AddForce(Vector3 f) => force += f;
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;

        public Rigidbody attachedRigidbody
        {
            get
            {
                for (var t = transform; t != null; t = t.parent)
                    if (t.GetComponent<Rigidbody>() is Rigidbody r) return r;
                return null;
            }
        }
    }

    public class BoxCollider : Collider { }

    public class WheelCollider : Collider
    {
        public float motorTorque { get; set; }
        public float brakeTorque { get; set; }
        public float steerAngle { get; set; }

        /// <summary>
        /// Gives the transform's pose; Unity gives the simulated wheel's pose.
        /// </summary>
        public void GetWorldPose(out Vector3 pos, out Quaternion quat)
        {
            pos = transform.position;
            quat = transform.rotation;
        }
    }

    public struct ContactPoint
    {
        public Vector3 point { get; internal set; }
        public Vector3 normal { get; internal set; }
    }

    public class Collision
    {
        public Collision(GameObject other, Vector3 point, Vector3 normal)
        {
            gameObject = other;
            contacts = new[] { new ContactPoint { point = point, normal = normal } };
        }

        public GameObject gameObject { get; }
        public ContactPoint[] contacts { get; }
    }
}
