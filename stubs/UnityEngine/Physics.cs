// Stand-in for Unity's physics, plain and enough for a dive: a top Rigidbody falls under gravity,
// moves by its velocity and turns about z; bodies below it move with it and pass their forces up.
// A body does not move while one of its parts holds a FixedJoint. Each Rigidbody is a point at its
// position; its entering, staying in and leaving another object's BoxCollider box sends the
// trigger or collision messages to both sides. Joints keep their values only.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode
    {
        Force,
        Acceleration,
        Impulse,
        VelocityChange
    }

    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0,
        FreezePositionX = 2,
        FreezePositionY = 4,
        FreezePositionZ = 8,
        FreezeRotationX = 16,
        FreezeRotationY = 32,
        FreezeRotationZ = 64,
        FreezePosition = 14,
        FreezeRotation = 112,
        FreezeAll = 126
    }

    public class Rigidbody : Component
    {
        Vector3 ownVelocity;
        Vector3 ownAngularVelocity;

        public float mass = 1f;
        public bool isKinematic;
        public float maxAngularVelocity = 7f;
        /// <summary>
        /// Stored only: Move ignores these flags, unlike Unity, where they freeze the matching
        /// position and rotation axes.
        /// </summary>
        public RigidbodyConstraints constraints;

        // The highest Rigidbody above this one, or this one.
        internal Rigidbody Top
        {
            get
            {
                Rigidbody top = this;
                for (Transform t = transform.parent; t != null; t = t.parent)
                {
                    Rigidbody rb = t.GetComponent<Rigidbody>();
                    if (rb != null)
                    {
                        top = rb;
                    }
                }
                return top;
            }
        }

        public Vector3 velocity
        {
            // Every body in a tree reads and writes its top body's velocity, unlike Unity, where
            // each Rigidbody has a velocity of its own.
            get { return Top.ownVelocity; }
            set { Top.ownVelocity = value; }
        }

        public Vector3 angularVelocity
        {
            get { return Top.ownAngularVelocity; }
            set
            {
                Rigidbody top = Top;
                top.ownAngularVelocity = value.magnitude > top.maxAngularVelocity ? value.normalized * top.maxAngularVelocity : value;
            }
        }

        float TotalMass
        {
            get { return Engine.Tree(gameObject).Sum(g => g.GetComponents<Rigidbody>().Sum(r => r.mass)); }
        }

        static Vector3 Change(Vector3 amount, ForceMode mode, float totalMass)
        {
            switch (mode)
            {
                case ForceMode.Force:
                    // Force and Impulse divide by the mass of the whole tree of bodies, unlike
                    // Unity, which divides by this Rigidbody's mass alone.
                    return amount / totalMass * Time.fixedDeltaTime;
                case ForceMode.Impulse:
                    return amount / totalMass;
                case ForceMode.Acceleration:
                    return amount * Time.fixedDeltaTime;
                default:
                    return amount;
            }
        }

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            Rigidbody top = Top;
            if (!top.isKinematic)
            {
                top.ownVelocity += Change(force, mode, top.TotalMass);
            }
        }

        // Turning resistance is taken as the mass of the whole body.
        public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force)
        {
            Rigidbody top = Top;
            if (!top.isKinematic)
            {
                top.angularVelocity = top.ownAngularVelocity + Change(torque, mode, top.TotalMass);
            }
        }

        public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode = ForceMode.Force)
        {
            AddForce(force, mode);
            AddTorque(Vector3.Cross(position - Top.transform.position, force), mode);
        }

        internal void Move(float dt)
        {
            ownVelocity += Physics.gravity * dt;
            transform.position += ownVelocity * dt;
            // Only the z part turns the body, unlike Unity, which turns it about all three axes.
            if (ownAngularVelocity.z != 0f)
            {
                transform.rotation = Quaternion.AngleAxis(ownAngularVelocity.z * dt * Mathf.Rad2Deg, Vector3.forward) * transform.rotation;
            }
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;

        // How far a point lies outside the box, on world axes; 0 inside.
        internal float Distance(Vector3 point)
        {
            Vector3 scale = transform.lossyScale;
            Vector3 c = transform.position + Vector3.Scale(scale, center);
            Vector3 half = Vector3.Scale(size, new Vector3(Math.Abs(scale.x), Math.Abs(scale.y), Math.Abs(scale.z))) * 0.5f;
            Vector3 d = new Vector3(Math.Max(0f, Math.Abs(point.x - c.x) - half.x), Math.Max(0f, Math.Abs(point.y - c.y) - half.y),
                Math.Max(0f, Math.Abs(point.z - c.z) - half.z));
            return d.magnitude;
        }
    }

    public class Collision
    {
        public Collision(Collider other)
        {
            collider = other;
            gameObject = other == null ? null : other.gameObject;
        }

        public Collider collider { get; private set; }
        public GameObject gameObject { get; private set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }
    }

    public struct JointSpring
    {
        public float spring;
        public float damper;
        public float targetPosition;
    }

    public class Joint : Component
    {
        public Rigidbody connectedBody;
        public bool enablePreprocessing = true;
    }

    public class FixedJoint : Joint
    {
    }

    public class HingeJoint : Joint
    {
        public JointSpring spring;

        // The part's local z angle in (-180, 180].
        public float angle
        {
            get
            {
                float z = transform.localEulerAngles.z;
                return z > 180f ? z - 360f : z;
            }
        }
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

        internal static readonly HashSet<KeyValuePair<Rigidbody, BoxCollider>> contacts = new HashSet<KeyValuePair<Rigidbody, BoxCollider>>();

        static Rigidbody BodyOf(GameObject go)
        {
            for (Transform t = go.transform; t != null; t = t.parent)
            {
                Rigidbody rb = t.GetComponent<Rigidbody>();
                if (rb != null)
                {
                    return rb.Top;
                }
            }
            return null;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            return Object.FindObjectsOfType<BoxCollider>().Where(b => b.enabled && b.Distance(position) <= radius).ToArray();
        }

        internal static void Step(float dt)
        {
            Rigidbody[] bodies = Object.FindObjectsOfType<Rigidbody>();
            foreach (Rigidbody rb in bodies)
            {
                if (rb.Top == rb && !rb.isKinematic && !Engine.Tree(rb.gameObject).Any(g => g.GetComponent<FixedJoint>() != null))
                {
                    rb.Move(dt);
                }
            }

            BoxCollider[] boxes = Object.FindObjectsOfType<BoxCollider>().Where(b => b.enabled).ToArray();
            contacts.RemoveWhere(c => !bodies.Contains(c.Key) || !boxes.Contains(c.Value));
            foreach (Rigidbody rb in bodies)
            {
                Rigidbody body = rb.Top;
                foreach (BoxCollider box in boxes)
                {
                    if (box.gameObject == rb.gameObject || BodyOf(box.gameObject) == body)
                    {
                        continue;
                    }
                    KeyValuePair<Rigidbody, BoxCollider> key = new KeyValuePair<Rigidbody, BoxCollider>(rb, box);
                    if (box.Distance(rb.transform.position) <= 0f)
                    {
                        Contact(rb, box, contacts.Add(key) ? "Enter" : "Stay");
                    }
                    else if (contacts.Remove(key))
                    {
                        Contact(rb, box, "Exit");
                    }
                }
            }
        }

        static void Contact(Rigidbody rb, BoxCollider box, string phase)
        {
            // An object already being destroyed takes no more contacts.
            if (rb.gameObject.dying || box.gameObject.dying)
            {
                return;
            }
            Collider pointCollider = rb.GetComponent<Collider>();
            if (box.isTrigger)
            {
                Engine.Message(rb.gameObject, "OnTrigger" + phase, box);
                Engine.Message(box.gameObject, "OnTrigger" + phase, pointCollider);
            }
            else if (phase != "Stay")
            {
                // Collisions get only Enter and Exit, unlike Unity, which also sends
                // OnCollisionStay while the two touch.
                Engine.Message(rb.gameObject, "OnCollision" + phase, new Collision(box));
                Engine.Message(box.gameObject, "OnCollision" + phase, new Collision(pointCollider));
            }
        }
    }
}
