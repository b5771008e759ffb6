// Stand-in for the Unity engine (see README.md): a plain physics step, not a physics engine. Colliders are
// axis-aligned boxes (rotation does not turn them); bodies are pushed out of static boxes, not out of each other.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Force, Acceleration, Impulse }

    public class Rigidbody : Component
    {
        public float mass = 1, drag, angularDrag;
        public bool useGravity = true;
        public Vector3 velocity, angularVelocity;

        public void AddForce(Vector3 force, ForceMode mode) => velocity = velocity + Change(force, mode);
        /// <summary>
        /// The change is divided by mass only; Unity divides torque by the body's inertia tensor.
        /// </summary>
        public void AddTorque(Vector3 torque, ForceMode mode) => angularVelocity = angularVelocity + Change(torque, mode);

        Vector3 Change(Vector3 force, ForceMode mode) =>
            mode == ForceMode.Impulse ? force * (1 / mass) : force * (Physics.step / (mode == ForceMode.Force ? mass : 1));

        internal void Move(float dt)
        {
            if (useGravity) velocity.y -= 9.81f * dt;
            velocity = velocity * Math.Max(0, 1 - drag * dt);
            angularVelocity = angularVelocity * Math.Max(0, 1 - angularDrag * dt);
            transform.position = transform.position + velocity * dt;
            transform.eulerAngles = transform.eulerAngles + angularVelocity * (dt * 180 / MathF.PI);
        }
    }

    public class Collider : Component
    {
        public Vector3 center, size = new Vector3(1, 1, 1);
        public bool isTrigger;

        Vector3 middle => transform.position + Vector3.Scale(center, transform.localScale);
        Vector3 extent => Vector3.Scale(size, transform.localScale) * 0.5f;
        internal Vector3 min => middle - extent;
        internal Vector3 max => middle + extent;
    }

    public struct ContactPoint
    {
        public Vector3 point;
    }

    public class Collision
    {
        public Transform transform;
        public GameObject gameObject;
        public ContactPoint[] contacts;
    }

    public static class Physics
    {
        internal const float step = 0.02f;
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask)
        {
            direction = direction * (1 / direction.magnitude);
            foreach (Collider c in Colliders(layerMask))
            {
                // near starts at 0, so a ray whose origin lies inside a box counts as a hit;
                // Unity's Raycast does not detect colliders it starts inside.
                float near = 0, far = maxDistance;
                for (int i = 0; i < 3; i++)
                {
                    if (direction[i] == 0)
                    {
                        if (origin[i] < c.min[i] || origin[i] > c.max[i]) far = -1;
                        continue;
                    }
                    float t1 = (c.min[i] - origin[i]) / direction[i], t2 = (c.max[i] - origin[i]) / direction[i];
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (near <= far) return true;
            }
            return false;
        }

        public static Collider[] OverlapSphere(Vector3 center, float radius, int layerMask) =>
            Colliders(layerMask).Where(c => Enumerable.Range(0, 3)
                .Select(i => Math.Max(0, Math.Max(c.min[i] - center[i], center[i] - c.max[i])))
                .Sum(d => d * d) <= radius * radius).ToArray();

        static List<Collider> Colliders(int layerMask) =>
            Engine.objects.Where(o => o.activeInHierarchy && (layerMask & 1 << o.layer) != 0)
                .SelectMany(o => o.components.OfType<Collider>()).ToList();

        internal static void Step()
        {
            foreach (GameObject o in Engine.objects.Where(o => o.activeInHierarchy).ToList())
            {
                o.GetComponent<Rigidbody>()?.Move(step);
            }
            List<Collider> all = Colliders(~0);
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Count; i++)
            {
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider a = all[i], b = all[j];
                    Rigidbody bodyA = a.GetComponent<Rigidbody>(), bodyB = b.GetComponent<Rigidbody>();
                    if (a.gameObject == b.gameObject || bodyA is null && bodyB is null || !Overlap(a, b)) continue;
                    now.Add((a, b));
                    if (!touching.Contains((a, b))) Enter(a, b);
                    if (a.isTrigger || b.isTrigger) continue;
                    if (bodyA is null) PushOut(bodyB, b, a);
                    else if (bodyB is null) PushOut(bodyA, a, b);
                }
            }
            foreach ((Collider a, Collider b) in touching.Where(p => !now.Contains(p) && p.Item1 != null && p.Item2 != null))
            {
                // Only pairs with a trigger get an exit message; OnCollisionExit and the Stay
                // messages, which Unity sends, are never sent.
                if (!a.isTrigger && !b.isTrigger) continue;
                Send(a, "OnTriggerExit", b);
                Send(b, "OnTriggerExit", a);
            }
            touching = now;
        }

        static bool Overlap(Collider a, Collider b) => Enumerable.Range(0, 3).All(i => a.min[i] < b.max[i] && b.min[i] < a.max[i]);

        static void Enter(Collider a, Collider b)
        {
            if (a.isTrigger || b.isTrigger)
            {
                Send(a, "OnTriggerEnter", b);
                Send(b, "OnTriggerEnter", a);
                return;
            }
            Vector3 point = Vector3.zero;
            for (int i = 0; i < 3; i++) point[i] = (Math.Max(a.min[i], b.min[i]) + Math.Min(a.max[i], b.max[i])) / 2;
            Send(a, "OnCollisionEnter", Hit(b, point));
            Send(b, "OnCollisionEnter", Hit(a, point));
        }

        static Collision Hit(Collider other, Vector3 point) =>
            new Collision { transform = other.transform, gameObject = other.gameObject, contacts = new[] { new ContactPoint { point = point } } };

        static void Send(Collider to, string method, object arg) =>
            to.gameObject.components.OfType<MonoBehaviour>().ToList().ForEach(b => Engine.Call(b, method, arg));

        // Moves the body out along the axis it went in least, and stops its speed into the box.
        static void PushOut(Rigidbody body, Collider own, Collider box)
        {
            int axis = 0;
            float shift = float.MaxValue;
            for (int i = 0; i < 3; i++)
            {
                float up = box.max[i] - own.min[i], down = own.max[i] - box.min[i];
                float d = up < down ? up : -down;
                if (Math.Abs(d) < Math.Abs(shift)) (axis, shift) = (i, d);
            }
            Vector3 position = body.transform.position;
            position[axis] += shift;
            body.transform.position = position;
            if (body.velocity[axis] * shift < 0) body.velocity[axis] = 0;
        }
    }
}
