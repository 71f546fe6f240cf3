// Stand-in for the Unity engine: colliders, contacts, rigidbody motion and rays. Skeleton.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Rigidbody : Component
    {
        public bool useGravity { get; set; }
        public Vector3 velocity { get; set; }
    }

    public class Collider : Component { public new bool enabled { get; set; } }

    public class BoxCollider : Collider { }

    public class SphereCollider : Collider { public float radius { get; set; } }

    public class Collision { public GameObject gameObject; }

    public struct Ray { }

    public struct RaycastHit
    {
        public Vector3 point { get; set; }
        public Transform transform;
    }

    public class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask) { hitInfo = default; return false; }
        public static RaycastHit[] RaycastAll(Ray ray) { return default; }

        // Host.Step calls this after FixedUpdate: rigidbodies move, and new overlaps send their contact messages.
        internal static void Simulate(float deltaTime) { }
        internal static void Reset() { }
    }
}
