// Stand-in for the Unity engine: the host's side (what the Unity player itself does). The game never calls it;
// the example and the tests do.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static string tempDataPath;

        /// <summary>Everything the stand-ins logged (Debug.Log, analytics, alerts, web views, e-mails), oldest first.</summary>
        public static readonly List<string> Log = new List<string>();

        /// <summary>What Application.internetReachability answers.</summary>
        public static NetworkReachability Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;

        /// <summary>Application.persistentDataPath (saves); Reset points it at a new temporary folder.</summary>
        internal static string DataPath;

        /// <summary>What the plugin stand-ins answer in the next frame, as a service answers after the call that asked.</summary>
        internal static Action nextFrame;

        /// <summary>Set when the game calls Application.Quit.</summary>
        public static bool QuitCalled;

        /// <summary>A fresh engine: no objects, time 0, no input, no prefabs or scenes registered, saves in
        /// a new temporary folder (Application.persistentDataPath), Screen 1280x720, reachable internet.
        /// Also calls Input.Reset, Physics.Reset and HOTween.Reset.</summary>
        public static void Reset()
        {
            Runtime.Reset();
            Resources.Reset();
            scenes.Clear();
            Log.Clear();
            Time.Reset();
            Random.source = new System.Random(0);
            Application.loadedLevelName = "";
            Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            QuitCalled = false;
            nextFrame = null;
            Screen.width = 1280;
            Screen.height = 720;
            Screen.sleepTimeout = -2;
            if (tempDataPath != null && Directory.Exists(tempDataPath)) Directory.Delete(tempDataPath, true);
            DataPath = tempDataPath = Directory.CreateTempSubdirectory("game-data-").FullName;
            Input.Reset();
            Physics.Reset();
            Holoville.HOTween.HOTween.Reset();
            GUI.color = GUI.contentColor = Color.white;
            GUI.matrix = Matrix4x4.identity;
        }

        /// <summary>Runs one frame of the given length, in this order: Time advances; Input.BeginFrame(); Awake and
        /// OnEnable then Start for components not started yet (active objects, enabled behaviours); FixedUpdate;
        /// Physics.Simulate(seconds); Update; coroutines whose wait is over; HOTween.Advance(seconds); LateUpdate;
        /// end-of-frame destroys (then OnDestroy).</summary>
        public static void Step(float seconds)
        {
            Runtime.inFrame = true;
            try {
                Time.Advance(seconds);
                Input.BeginFrame();
                Action answers = nextFrame;
                nextFrame = null;
                if (answers != null) answers();
                foreach (var go in Runtime.objects.ToArray())
                    if (go.transform.parent == null) Runtime.Refresh(go);
                Runtime.Pass("Start");
                Runtime.Pass("FixedUpdate");
                Physics.Simulate(Time.deltaTime);
                Runtime.Pass("Update");
                Runtime.RunCoroutines();
                Holoville.HOTween.HOTween.Advance(Time.deltaTime);
                Runtime.Pass("LateUpdate");
                Runtime.EndFrame();
            } finally {
                Runtime.inFrame = false;
            }
        }

        /// <summary>Sets the mouse for the next frame.</summary>
        public static void Mouse(Vector3 position, bool held) { Input.SetMouse(position, held); }

        /// <summary>Sets the touches for the next frame (none: no touch).</summary>
        public static void Touches(params Touch[] touches) { Input.SetTouches(touches); }

        /// <summary>Registers the asset Resources.Load answers for a path. A GameObject leaves the scene and becomes an
        /// asset (not updated, not found, its root active): build it inactive so that no Awake runs on the asset
        /// itself; its copies (Instantiate) are the live objects.</summary>
        public static void Prefab(string path, Object asset)
        {
            if (asset is GameObject go) {
                go.transform.Unlink();
                MakeAsset(go);
                go.activeSelf = true;
            }
            Resources.registered[path] = asset;
        }

        static void MakeAsset(GameObject go)
        {
            Runtime.objects.Remove(go);
            go.isAsset = true;
            foreach (var c in go.components) {
                c.awoken = c.started = c.isOn = false;
                Runtime.StopCoroutines(c, null);
            }
            foreach (var t in go.transform.children) MakeAsset(t.gameObject);
        }

        /// <summary>Registers what builds a scene when Application.LoadLevel loads it.</summary>
        public static void Scene(string name, Action build) { scenes[name] = build; }

    }
}
