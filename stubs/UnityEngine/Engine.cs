// Stand-in for the Unity engine: the player's inner workings — the live scene objects, the lifecycle calls,
// messages by reflection, coroutines and end-of-frame destroys. Host.Step drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Runtime
    {
        /// <summary>Live scene objects (children included), in creation order; assets are not here.</summary>
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static string pendingLevel;
        internal static bool inFrame;
        static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static void Reset()
        {
            foreach (var go in objects) {
                go.destroyed = true;
                foreach (var c in go.components) c.destroyed = true;
            }
            objects.Clear();
            pendingDestroy.Clear();
            coroutines.Clear();
            pendingLevel = null;
            inFrame = false;
        }

        /// <summary>Instance methods of a type (and its bases) with this name and at most one parameter, derived first.</summary>
        internal static MethodInfo[] Methods(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var found)) return found;
            var list = new List<MethodInfo>();
            for (var t = type; t != null && t != typeof(Object); t = t.BaseType)
                foreach (var m in t.GetMethods(All))
                    if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition) list.Add(m);
            return methods[(type, name)] = list.ToArray();
        }

        /// <summary>Calls a method on a component as Unity does: an exception is logged, not thrown on; a returned
        /// IEnumerator runs as a coroutine.</summary>
        internal static void Call(Component c, MethodInfo m, object[] args)
        {
            object result;
            try {
                result = m.Invoke(c, args);
            } catch (TargetInvocationException e) {
                Debug.LogError(e.InnerException.ToString());
                return;
            }
            if (result is IEnumerator routine && c is MonoBehaviour mb) mb.StartCoroutine(routine);
        }

        /// <summary>Sends a message with no argument (lifecycle calls).</summary>
        internal static void Message(Component c, string name)
        {
            foreach (var m in Methods(c.GetType(), name))
                if (m.GetParameters().Length == 0) {
                    Call(c, m, null);
                    return;
                }
        }

        /// <summary>Stands for "no argument" in Send (SendMessage(name) rather than SendMessage(name, null)).</summary>
        internal static readonly object NoValue = new object();

        /// <summary>SendMessage to one active object: each component with a method of that name gets it — with the value
        /// when the method takes one parameter, or without it when the method takes none. No receiver: nothing.</summary>
        internal static void Send(GameObject go, string name, object value)
        {
            if (!go.activeInHierarchy) return;
            foreach (var c in go.components.ToArray()) {
                if (c.destroyed) continue;
                MethodInfo none = null, one = null;
                var arg = value;
                foreach (var m in Methods(c.GetType(), name)) {
                    if (m.GetParameters().Length == 0) none = none ?? m;
                    else if (value != NoValue && one == null && Fit(m.GetParameters()[0].ParameterType, ref arg)) one = m;
                }
                if (one != null) Call(c, one, new[] { arg });
                else if (none != null) Call(c, none, null);
                else if (value == NoValue && Methods(c.GetType(), name).Length > 0)
                    Debug.LogError("SendMessage: " + c.GetType().Name + "." + name
                        + " wants an argument, but the message came without one.");
            }
        }

        /// <summary>Sends a message to every live object (the player's own notices, such as OnApplicationQuit).</summary>
        internal static void SendAll(string name, object value)
        {
            foreach (var go in objects.ToArray()) Send(go, name, value);
        }

        static bool Fit(Type type, ref object value)
        {
            if (value == null) return !type.IsValueType;
            if (type.IsInstanceOfType(value)) return true;
            if (!(value is IConvertible) || !typeof(IConvertible).IsAssignableFrom(type) || type.IsEnum) return false;
            try {
                value = Convert.ChangeType(value, type);
                return true;
            } catch (Exception) {
                return false;
            }
        }

        /// <summary>Brings the lifecycle of a hierarchy up to date with its activity: Awake the first time the object is
        /// active, then OnEnable/OnDisable as a component goes live or stops; deactivation ends its coroutines.</summary>
        internal static void Refresh(GameObject go)
        {
            bool act = go.activeInHierarchy;
            foreach (var c in go.components.ToArray()) {
                if (c.destroyed) continue;
                if (act && !c.awoken) {
                    c.awoken = true;
                    Message(c, "Awake");
                    if (c.destroyed) continue;
                }
                bool on = go.activeInHierarchy && c.awoken && c.isEnabled;
                if (on != c.isOn) {
                    c.isOn = on;
                    Message(c, on ? "OnEnable" : "OnDisable");
                }
                if (!go.activeInHierarchy && c is MonoBehaviour) StopCoroutines(c, null);
            }
            foreach (var t in go.transform.children.ToArray()) Refresh(t.gameObject);
        }

        internal static void StopCoroutines(Component owner, string name)
        {
            foreach (var co in coroutines)
                if (ReferenceEquals(co.owner, owner) && (name == null || co.name == name)) co.done = true;
        }

        /// <summary>Calls a lifecycle method on every live component (started ones only unless starting).</summary>
        internal static void Pass(string name)
        {
            bool start = name == "Start";
            foreach (var go in objects.ToArray())
                foreach (var c in go.components.ToArray()) {
                    if (c.destroyed || !c.isOn || c.started != !start) continue;
                    if (start) c.started = true;
                    Message(c, name);
                }
        }

        /// <summary>Resumes the coroutines whose wait is over (not those that yielded in this frame).</summary>
        internal static void RunCoroutines()
        {
            foreach (var co in coroutines.ToArray()) {
                if (co.done) continue;
                if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) {
                    co.done = true;
                    continue;
                }
                if (co.frame < Time.frameCount && Time.now >= co.waitUntil && (co.waitFor == null || co.waitFor.done))
                    Resume(co);
            }
            coroutines.RemoveAll(co => co.done);
        }

        /// <summary>Runs a coroutine to its next wait: null (next frame), WaitForSeconds, a Coroutine (until it
        /// ends) or an IEnumerator (run nested).</summary>
        internal static void Resume(Coroutine co)
        {
            while (!co.done) {
                var top = co.stack.Peek();
                bool more;
                try {
                    more = top.MoveNext();
                } catch (Exception e) {
                    Debug.LogError(e.ToString());
                    co.done = true;
                    return;
                }
                if (co.done) return;
                if (!more) {
                    co.stack.Pop();
                    if (co.stack.Count == 0) co.done = true;
                    continue;
                }
                var y = top.Current;
                if (y is IEnumerator nested) {
                    co.stack.Push(nested);
                    continue;
                }
                co.frame = Time.frameCount;
                co.waitUntil = y is WaitForSeconds w ? Time.now + w.seconds : 0;
                co.waitFor = y as Coroutine;
                return;
            }
        }

        internal static void Destroy(Object obj)
        {
            if (obj != null && !pendingDestroy.Contains(obj)) pendingDestroy.Add(obj);
        }

        /// <summary>End of frame: pending destroys, then a pending level load.</summary>
        internal static void EndFrame()
        {
            while (pendingDestroy.Count > 0) {
                var list = pendingDestroy.ToArray();
                pendingDestroy.Clear();
                foreach (var o in list) DestroyNow(o);
            }
            if (pendingLevel != null) {
                var level = pendingLevel;
                pendingLevel = null;
                LoadLevel(level);
            }
        }

        internal static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject go) {
                go.transform.Unlink();
                DestroyTree(go);
            } else if (o is Component c) {
                if (c is Transform) return;
                Kill(c);
                c.gameObject.components.Remove(c);
            } else o.destroyed = true;
        }

        static void DestroyTree(GameObject go)
        {
            foreach (var c in go.components.ToArray()) Kill(c);
            foreach (var t in go.transform.children.ToArray()) DestroyTree(t.gameObject);
            objects.Remove(go);
            go.destroyed = true;
        }

        static void Kill(Component c)
        {
            if (c.destroyed) return;
            if (c.isOn) {
                c.isOn = false;
                Message(c, "OnDisable");
            }
            if (c.awoken) Message(c, "OnDestroy");
            StopCoroutines(c, null);
            c.destroyed = true;
        }

        internal static void LoadLevel(string name)
        {
            foreach (var go in objects.ToArray())
                if (go.transform.parent == null) DestroyNow(go);
            Application.loadedLevelName = name;
            if (Host.scenes.TryGetValue(name, out var build)) build();
            else Debug.LogError("LoadLevel: the host registered no scene named '" + name + "'");
        }
    }
}
