// Stand-in for the Unity engine: colliders, contacts, rigidbody motion and rays (spheres and axis-aligned boxes).
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    /// <summary>Moves its object by velocity each frame, falling with gravity when useGravity.</summary>
    public sealed class Rigidbody : Component
    {
        public bool useGravity { get; set; } = true;
        public Vector3 velocity { get; set; }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }

        // The shape in world space: a sphere of Radius or an axis-aligned box of half size Extents, at its position.
        internal virtual bool IsSphere { get { return false; } }
        internal virtual Vector3 Extents { get { return Vector3.zero; } }
        internal virtual float Radius { get { return 0; } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size { get; set; } = new Vector3(1, 1, 1);
        internal override Vector3 Extents
        {
            get {
                // The box stays aligned to the world axes, and its centre is the transform's
                // position. Rotation is ignored, and there is no center offset, unlike Unity's
                // BoxCollider, which turns with its object and has a center property.
                Vector3 s = Vector3.Scale(size, transform.lossyScale) * 0.5f;
                return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z));
            }
        }
    }

    public class SphereCollider : Collider
    {
        public float radius { get; set; } = 0.5f;
        internal override bool IsSphere { get { return true; } }
        internal override float Radius
        {
            get {
                Vector3 s = transform.lossyScale;
                return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
            }
        }
    }

    /// <summary>What OnCollisionEnter receives: the other object.</summary>
    public class Collision
    {
        public GameObject gameObject;
    }

    public struct Ray
    {
        internal Vector3 origin;
        internal Vector3 direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = Vector3.Normalize(direction); }
        internal Vector3 GetPoint(float distance) { return origin + direction * distance; }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; set; }
        public float distance { get; set; }
        internal Collider collider { get; set; }
        public Transform transform { get { return collider != null ? collider.transform : null; } }
    }

    public class Physics
    {
        /// <summary>Every layer but "Ignore Raycast" (2), as in Unity.</summary>
        public const int DefaultRaycastLayers = ~(1 << 2);
        const float Gravity = -9.81f;

        // Pairs of colliders overlapping since an earlier frame: their contact was sent already.
        static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>(new SamePair());

        /// <summary>The nearest hit within distance on a layer in layerMask.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
        {
            RaycastHit[] hits = RaycastAll(ray, distance, layerMask);
            hitInfo = hits.Length > 0 ? hits[0] : default;
            return hits.Length > 0;
        }

        public static RaycastHit[] RaycastAll(Ray ray)
        {
            return RaycastAll(ray, Mathf.Infinity, DefaultRaycastLayers);
        }

        /// <summary>Every hit within distance on a layer in layerMask, nearest first. A collider the ray starts
        /// inside is not hit.</summary>
        public static RaycastHit[] RaycastAll(Ray ray, float distance, int layerMask)
        {
            var hits = new List<RaycastHit>();
            foreach (Collider c in Colliders()) {
                if ((layerMask & (1 << c.gameObject.layer)) == 0)
                    continue;
                float t = c.IsSphere ? HitSphere(ray, c.transform.position, c.Radius) : HitBox(ray, c.transform.position, c.Extents);
                if (t >= 0 && t <= distance)
                    hits.Add(new RaycastHit { point = ray.GetPoint(t), distance = t, collider = c });
            }
            // Hits are sorted nearest first here. Unity's RaycastAll returns its hits in no
            // guaranteed order.
            hits.Sort((a, b) => a.distance.CompareTo(b.distance));
            return hits.ToArray();
        }

        // Distance along the ray to where it enters the sphere; -1 when it misses or starts inside.
        static float HitSphere(Ray ray, Vector3 c, float r)
        {
            Vector3 m = ray.origin - c;
            float b = Vector3.Dot(m, ray.direction), k = Vector3.Dot(m, m) - r * r;
            if (k <= 0 || b > 0)
                return -1;
            float disc = b * b - k;
            return disc < 0 ? -1 : -b - (float)Math.Sqrt(disc);
        }

        // Slab test against the box; -1 when the ray misses it or starts inside.
        static float HitBox(Ray ray, Vector3 c, Vector3 e)
        {
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            float[] o = { ray.origin.x - c.x, ray.origin.y - c.y, ray.origin.z - c.z };
            float[] d = { ray.direction.x, ray.direction.y, ray.direction.z };
            float[] h = { e.x, e.y, e.z };
            for (int i = 0; i < 3; i++) {
                if (d[i] == 0) {
                    if (Math.Abs(o[i]) > h[i])
                        return -1;
                    continue;
                }
                float t1 = (-h[i] - o[i]) / d[i], t2 = (h[i] - o[i]) / d[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            return near > 0 && near <= far ? near : -1;
        }

        static List<Collider> Colliders()
        {
            var list = new List<Collider>();
            foreach (Object o in Object.FindObjectsOfType(typeof(Collider))) {  // active objects only
                var c = (Collider)o;
                if (c.enabled)
                    list.Add(c);
            }
            return list;
        }

        // Host.Step calls this after FixedUpdate: rigidbodies move, and new overlaps send their contact messages.
        internal static void Simulate(float deltaTime)
        {
            foreach (Object o in Object.FindObjectsOfType(typeof(Rigidbody))) {
                var body = (Rigidbody)o;
                if (body.useGravity)
                    body.velocity += new Vector3(0, Gravity * deltaTime, 0);
                // Bodies only move; nothing pushes overlapping colliders apart, so objects pass
                // through each other. Unity's solver stops them or makes them bounce.
                body.transform.position += body.velocity * deltaTime;
            }
            List<Collider> all = Colliders();
            var now = new HashSet<(Collider, Collider)>(new SamePair());
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++) {
                    Collider a = all[i], b = all[j];
                    // Any two enabled colliders on different objects are tested. Unity sends
                    // contact messages only when at least one of the pair has a Rigidbody.
                    if (a.gameObject != b.gameObject && Overlap(a, b))
                        now.Add((a, b));
                }
            // Only the enter messages are sent. Unity also sends OnCollisionStay, OnCollisionExit,
            // OnTriggerStay and OnTriggerExit, which never reach scripts here.
            foreach (var pair in now)
                if (!touching.Contains(pair))
                    Contact(pair.Item1, pair.Item2);
            touching.Clear();
            touching.UnionWith(now);
        }

        static void Contact(Collider a, Collider b)
        {
            if (a.isTrigger || b.isTrigger) {
                a.gameObject.SendMessage("OnTriggerEnter", b);
                b.gameObject.SendMessage("OnTriggerEnter", a);
            } else {
                a.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = b.gameObject });
                b.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = a.gameObject });
            }
        }

        static bool Overlap(Collider a, Collider b)
        {
            if (!a.IsSphere && b.IsSphere)
                return Overlap(b, a);
            Vector3 ca = a.transform.position, cb = b.transform.position;
            if (a.IsSphere && b.IsSphere) {
                Vector3 d = ca - cb;
                float r = a.Radius + b.Radius;
                return Vector3.Dot(d, d) <= r * r;
            }
            Vector3 eb = b.Extents;
            if (a.IsSphere) {
                // The point of the box nearest to the sphere's centre.
                Vector3 p = new Vector3(Clamp(ca.x, cb.x, eb.x), Clamp(ca.y, cb.y, eb.y), Clamp(ca.z, cb.z, eb.z)) - ca;
                return Vector3.Dot(p, p) <= a.Radius * a.Radius;
            }
            Vector3 ea = a.Extents;
            return Math.Abs(ca.x - cb.x) <= ea.x + eb.x && Math.Abs(ca.y - cb.y) <= ea.y + eb.y && Math.Abs(ca.z - cb.z) <= ea.z + eb.z;
        }

        static float Clamp(float v, float centre, float extent) { return Math.Max(centre - extent, Math.Min(centre + extent, v)); }

        internal static void Reset() { touching.Clear(); }

        // The same two colliders in either order, by reference.
        sealed class SamePair : IEqualityComparer<(Collider, Collider)>
        {
            public bool Equals((Collider, Collider) x, (Collider, Collider) y)
            {
                return ReferenceEquals(x.Item1, y.Item1) && ReferenceEquals(x.Item2, y.Item2)
                    || ReferenceEquals(x.Item1, y.Item2) && ReferenceEquals(x.Item2, y.Item1);
            }

            public int GetHashCode((Collider, Collider) p)
            {
                return RuntimeHelpers.GetHashCode(p.Item1) ^ RuntimeHelpers.GetHashCode(p.Item2);
            }
        }
    }
}
