// Stand-in for the Unity engine: bodies, colliders, joints and ray casts, with no solver.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1;
        public bool isKinematic;
        public Vector2 centerOfMass;
        /// <summary>
        /// Changes velocity at once, whereas Unity accumulates the force and applies it in the next
        /// physics step.
        /// </summary>
        public void AddForce(Vector2 force) { velocity += force * Time.fixedDeltaTime / mass; }
    }

    public class Rigidbody : Component
    {
        public Vector3 centerOfMass;
        public bool isKinematic;
    }

    public class Collider2D : Behaviour { }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1), offset;
    }

    public class BoxCollider : Component { }

    public class Collision2D
    {
        public Collider2D collider;
        public Vector2 relativeVelocity;
        public GameObject gameObject { get { return collider.gameObject; } }
    }

    public class Effector2D : Behaviour { }
    public class ConstantForce2D : Behaviour { }

    public struct JointMotor2D
    {
        public float motorSpeed, maxMotorTorque;
    }

    public class Joint2D : Behaviour
    {
        public Rigidbody2D connectedBody;
    }

    public class AnchoredJoint2D : Joint2D
    {
        public Vector2 anchor;
    }

    public class HingeJoint2D : AnchoredJoint2D
    {
        public JointMotor2D motor;
    }

    public class WheelJoint2D : AnchoredJoint2D
    {
        public JointMotor2D motor;
    }

    public class SpringJoint2D : AnchoredJoint2D { }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
    }

    public static class Physics2D
    {
        /// <summary>
        /// Only enabled BoxCollider2D components are tested and each hit holds only its collider,
        /// whereas Unity tests every 2D collider shape and also fills point, normal and distance.
        /// </summary>
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance)
        {
            Vector2 d = direction.normalized;
            var hits = new List<RaycastHit2D>();
            foreach (BoxCollider2D box in Object.FindAll(typeof(BoxCollider2D)).Cast<BoxCollider2D>())
            {
                if (!box.enabled) continue;
                Vector2 c = box.transform.TransformPoint(box.offset);
                Vector3 s = box.transform.lossyScale;
                Vector2 half = new Vector2(Math.Abs(box.size.x * s.x), Math.Abs(box.size.y * s.y)) / 2;
                if (Slab(origin.x, d.x, c.x - half.x, c.x + half.x, distance, out float in1, out float out1)
                    && Slab(origin.y, d.y, c.y - half.y, c.y + half.y, distance, out float in2, out float out2)
                    && Math.Max(in1, in2) <= Math.Min(out1, out2))
                    hits.Add(new RaycastHit2D { collider = box });
            }
            return hits.ToArray();
        }

        static bool Slab(float o, float d, float min, float max, float len, out float tin, out float tout)
        {
            tin = 0; tout = len;
            if (Math.Abs(d) < 1e-9f) return o >= min && o <= max;
            float a = (min - o) / d, b = (max - o) / d;
            tin = Math.Max(0, Math.Min(a, b));
            tout = Math.Min(len, Math.Max(a, b));
            return tin <= tout;
        }
    }
}
