// Stand-in for the Unity engine: Component, Behaviour, MonoBehaviour and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class Component : Object
    {
        // Lifecycle state: Awake done, Start done, live (OnEnable sent, OnDisable not yet).
        internal bool awoken, started, isOn;

        /// <summary>Behaviour.enabled; other components count as enabled.</summary>
        internal virtual bool isEnabled { get { return true; } set { } }

        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public Renderer renderer { get { return gameObject.renderer; } }
        public Rigidbody rigidbody { get { return gameObject.rigidbody; } }

        /// <summary>Unity 4's obsolete shortcut of gameObject.active.</summary>
        public bool active { get { return gameObject.active; } set { gameObject.active = value; } }

        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : Component
        {
            return gameObject.GetComponentsInChildren<T>(includeInactive);
        }

        public void SendMessage(string methodName, object value) { gameObject.SendMessage(methodName, value); }
        public void BroadcastMessage(string methodName) { gameObject.BroadcastMessage(methodName, Runtime.NoValue); }
    }

    public partial class Behaviour : Component
    {
        bool enabledValue = true;

        internal override bool isEnabled { get { return enabledValue; } set { enabledValue = value; } }

        /// <summary>An enabled behaviour on an active object gets its updates; changing it sends OnEnable/OnDisable.</summary>
        public bool enabled {
            get { return enabledValue; }
            set {
                if (enabledValue == value) return;
                enabledValue = value;
                if (gameObject != null) Runtime.Refresh(gameObject);
            }
        }
    }

    public partial class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) { return Start(routine, null); }

        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

        /// <summary>Starts the coroutine method of this name (with the value when it takes one parameter).</summary>
        public Coroutine StartCoroutine(string methodName, object value)
        {
            foreach (var m in Runtime.Methods(GetType(), methodName)) {
                if (!typeof(IEnumerator).IsAssignableFrom(m.ReturnType)) continue;
                var args = m.GetParameters().Length == 0 ? null : new[] { value };
                IEnumerator routine;
                try {
                    routine = (IEnumerator)m.Invoke(this, args);
                } catch (ArgumentException) {
                    continue;
                }
                return Start(routine, methodName);
            }
            Debug.LogError("StartCoroutine: " + GetType().Name + " has no coroutine method named '" + methodName + "'");
            return null;
        }

        Coroutine Start(IEnumerator routine, string name)
        {
            if (!gameObject.activeInHierarchy) {
                Debug.LogError("StartCoroutine: '" + gameObject.name + "' is not active, so " + (name ?? "the routine") + " does not run");
                return null;
            }
            var co = new Coroutine { owner = this, name = name };
            co.stack.Push(routine);
            Runtime.coroutines.Add(co);
            Runtime.Resume(co);
            return co;
        }

        /// <summary>Stops the coroutines of this behaviour started by that method name.</summary>
        public void StopCoroutine(string methodName) { Runtime.StopCoroutines(this, methodName); }

        public void StopAllCoroutines() { Runtime.StopCoroutines(this, null); }
    }

    public partial class YieldInstruction { }

    /// <summary>A running coroutine: its stack of nested routines and what it waits for.</summary>
    public sealed partial class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal string name;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal int frame = -1;
        internal double waitUntil;
        internal Coroutine waitFor;
        internal bool done;
    }

    public sealed partial class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
