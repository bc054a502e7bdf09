// Stand-in for the Unity engine's physics: axis-aligned box colliders, rigidbodies that move by
// their velocity, trigger messages, raycasts and the joints' fields. No gravity, no rotated
// colliders, no joint simulation.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Only Force and Impulse exist here, while Unity also has Acceleration and VelocityChange.
    /// </summary>
    public enum ForceMode { Force, Impulse }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        /// <summary>The Rigidbody on this object or on the nearest parent.</summary>
        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                    if (t.GetComponent<Rigidbody>() != null) return t.GetComponent<Rigidbody>();
                return null;
            }
        }

        internal bool Live { get { return this && enabled && gameObject.activeInHierarchy; } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        /// <summary>
        /// The box is placed by position and center alone and is not scaled by the transform's
        /// scale, unlike Unity, which scales the box with it.
        /// </summary>
        internal Vector3 Min { get { return transform.position + center - size / 2; } }
        internal Vector3 Max { get { return transform.position + center + size / 2; } }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1;
        public bool isKinematic;

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            // The velocity changes at once here, unlike Unity, which applies added forces and
            // impulses during the next physics step.
            velocity += force / mass * (mode == ForceMode.Impulse ? 1 : Time.fixedDeltaTime);
        }

        /// <summary>None beyond the radius, else away from the position (seen from upwardsModifier below
        /// it), falling off linearly with distance.</summary>
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier)
        {
            float distance = (transform.position - explosionPosition).magnitude;
            if (distance > explosionRadius) return;
            Vector3 direction = (transform.position - (explosionPosition - Vector3.up * upwardsModifier)).normalized;
            AddForce(direction * explosionForce * (1 - distance / explosionRadius));
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;
    }

    public static class Physics
    {
        static HashSet<Tuple<BoxCollider, BoxCollider>> touching = new HashSet<Tuple<BoxCollider, BoxCollider>>();

        static List<BoxCollider> Colliders()
        {
            return Host.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<BoxCollider>()).Where(c => c.enabled).ToList();
        }

        /// <summary>The nearest box that the ray enters within maxDistance; a box holding the origin is not hit.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            direction = direction.normalized;
            float nearest = maxDistance;
            foreach (BoxCollider box in Colliders())
            {
                float enter = 0, exit = float.MaxValue;
                Vector3 min = box.Min, max = box.Max;
                for (int axis = 0; axis < 3; axis++)
                {
                    float o = origin[axis], d = direction[axis];
                    if (Math.Abs(d) < 1e-9f)
                    {
                        if (o < min[axis] || o > max[axis]) exit = -1;
                        continue;
                    }
                    float t1 = (min[axis] - o) / d, t2 = (max[axis] - o) / d;
                    enter = Math.Max(enter, Math.Min(t1, t2));
                    exit = Math.Min(exit, Math.Max(t1, t2));
                }
                if (enter > 0 && enter <= exit && enter <= nearest)
                {
                    nearest = enter;
                    hitInfo = new RaycastHit { collider = box, point = origin + direction * enter, distance = enter };
                }
            }
            return hitInfo.collider != null;
        }

        /// <summary>One fixed step: rigidbodies move, then trigger messages for the overlapping pairs.</summary>
        internal static void Step()
        {
            foreach (Rigidbody body in Host.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Rigidbody>()).ToList())
                if (!body.isKinematic) body.transform.position += body.velocity * Time.fixedDeltaTime;

            List<BoxCollider> all = Colliders();
            HashSet<Tuple<BoxCollider, BoxCollider>> now = new HashSet<Tuple<BoxCollider, BoxCollider>>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    BoxCollider a = all[i], b = all[j];
                    Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
                    // Only pairs that include a trigger are tested here: solid boxes pass through
                    // each other and get no OnCollision messages, unlike Unity, which keeps them
                    // apart and sends those messages.
                    if (!a.Live || !b.Live || !(a.isTrigger || b.isTrigger) || ReferenceEquals(ra, rb) || !Overlap(a, b)) continue;
                    Tuple<BoxCollider, BoxCollider> pair = Tuple.Create(a, b);
                    now.Add(pair);
                    string message = touching.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter";
                    a.gameObject.SendMessage(message, b);
                    b.gameObject.SendMessage(message, a);
                }
            foreach (Tuple<BoxCollider, BoxCollider> pair in touching.Where(p => !now.Contains(p)).ToList())
            {
                if (pair.Item1) pair.Item1.gameObject.SendMessage("OnTriggerExit", pair.Item2);
                if (pair.Item2) pair.Item2.gameObject.SendMessage("OnTriggerExit", pair.Item1);
            }
            touching = now;
        }

        static bool Overlap(BoxCollider a, BoxCollider b)
        {
            Vector3 aMin = a.Min, aMax = a.Max, bMin = b.Min, bMax = b.Max;
            for (int axis = 0; axis < 3; axis++)
                if (aMax[axis] <= bMin[axis] || bMax[axis] <= aMin[axis]) return false;
            return true;
        }

        internal static void Clear() { touching.Clear(); }
    }

    public struct JointMotor
    {
        public float targetVelocity;
        public float force;
        public bool freeSpin;
    }

    public struct JointLimits
    {
        public float max;
    }

    public class Joint : Component
    {
        public Rigidbody connectedBody;
        public Vector3 anchor;
        public Vector3 axis;
        public float breakForce = float.PositiveInfinity;
        public float breakTorque = float.PositiveInfinity;
    }

    public class HingeJoint : Joint
    {
        public JointMotor motor;
        public JointLimits limits;
        public bool useMotor;
    }
}
