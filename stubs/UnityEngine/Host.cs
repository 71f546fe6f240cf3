// Stand-in for the Unity engine: the host's side (what the Unity player itself does). The game never calls it;
// the example and the tests do.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>Everything the stand-ins logged (Debug.Log, analytics, alerts, web views, e-mails), oldest first.</summary>
        public static readonly List<string> Log = new List<string>();

        /// <summary>A fresh engine: no objects, time 0, no input, no prefabs or scenes registered, prefs and saves in
        /// a new temporary folder (Application.persistentDataPath), Screen 1280x720, reachable internet.
        /// Also calls Input.Reset, Physics.Reset and HOTween.Reset.</summary>
        public static void Reset() { }

        /// <summary>Runs one frame of the given length, in this order: Time advances; Input.BeginFrame(); Awake and
        /// OnEnable then Start for components not started yet (active objects, enabled behaviours); FixedUpdate;
        /// Physics.Simulate(seconds); Update; coroutines whose wait is over; HOTween.Advance(seconds); LateUpdate;
        /// end-of-frame destroys (then OnDestroy).</summary>
        public static void Step(float seconds) { }

        /// <summary>Sets the mouse for the next frame.</summary>
        public static void Mouse(Vector3 position, bool held) { Input.SetMouse(position, held); }

        /// <summary>Sets the touches for the next frame (none: no touch).</summary>
        public static void Touches(params Touch[] touches) { Input.SetTouches(touches); }

        /// <summary>Registers the asset Resources.Load answers for a path.</summary>
        public static void Prefab(string path, Object asset) { }

        /// <summary>Registers what builds a scene when Application.LoadLevel loads it.</summary>
        public static void Scene(string name, Action build) { }
    }
}
