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

        /// <summary>A fresh engine: no objects, time 0, no input, no prefabs or scenes registered, prefs in a new temporary folder.</summary>
        public static void Reset() { }

        /// <summary>Runs one frame of the given length.</summary>
        public static void Step(float seconds) { }

        /// <summary>Sets the mouse for the next frame.</summary>
        public static void Mouse(Vector3 position, bool held) { }

        /// <summary>Sets the touches for the next frame (none: no touch).</summary>
        public static void Touches(params Touch[] touches) { }

        /// <summary>Registers the asset Resources.Load answers for a path.</summary>
        public static void Prefab(string path, Object asset) { }

        /// <summary>Registers what builds a scene when Application.LoadLevel loads it.</summary>
        public static void Scene(string name, Action build) { }
    }
}
