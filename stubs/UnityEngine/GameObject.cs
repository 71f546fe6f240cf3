// Stand-in for the Unity engine: GameObject — components, activity (Unity 4 rules), messages, Find.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed partial class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfValue = true, isAsset;
        static readonly Dictionary<string, Type> typesByName = new Dictionary<string, Type>();

        public GameObject(string name) : this(name, true) { }

        /// <summary>A live scene object, or (live false) an asset that is not in the scene.</summary>
        internal GameObject(string name, bool live)
        {
            this.name = name;
            components.Add(new Transform { gameObject = this });
            isAsset = !live;
            if (live) Runtime.objects.Add(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public bool isStatic { get; set; }
        public int layer { get; set; }

        /// <summary>Unity 4: reads whether the object is active in the hierarchy; writing is SetActive.</summary>
        public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

        public bool activeSelf { get { return activeSelfValue; } internal set { activeSelfValue = value; } }

        /// <summary>Active only if it and all its parents are (assets and destroyed objects never are).</summary>
        internal bool activeInHierarchy {
            get {
                var p = transform.parent;
                return activeSelfValue && !isAsset && !destroyed && (p == null || p.gameObject.activeInHierarchy);
            }
        }

        public void SetActive(bool value)
        {
            if (activeSelfValue == value) return;
            activeSelfValue = value;
            Runtime.Refresh(this);
        }

        /// <summary>Sets this object and every child to the state.</summary>
        public void SetActiveRecursively(bool state)
        {
            SetTree(this, state);
            Runtime.Refresh(this);
        }

        static void SetTree(GameObject go, bool state)
        {
            go.activeSelfValue = state;
            foreach (var t in go.transform.children) SetTree(t.gameObject, state);
        }

        public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

        internal Component GetComponent(Type type)
        {
            foreach (var c in components)
                if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }

        /// <summary>The component whose class has this name.</summary>
        public Component GetComponent(string type)
        {
            foreach (var c in components)
                if (!c.destroyed && c.GetType().Name == type) return c;
            return null;
        }

        /// <summary>Components of a type on this object and its children, depth first (active ones only unless asked).</summary>
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : Component
        {
            var list = new List<T>();
            Collect(this, includeInactive, list);
            return list.ToArray();
        }

        static void Collect<T>(GameObject go, bool includeInactive, List<T> list) where T : Component
        {
            if (!includeInactive && !go.activeInHierarchy) return;
            foreach (var c in go.components)
                if (!c.destroyed && c is T t) list.Add(t);
            foreach (var child in go.transform.children) Collect(child.gameObject, includeInactive, list);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        /// <summary>Adds a component; on an active object its Awake and OnEnable run now.</summary>
        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            Runtime.Refresh(this);
            return c;
        }

        /// <summary>Adds a component by class name, from any loaded assembly (e.g. "Rigidbody" or a game script).</summary>
        public Component AddComponent(string className)
        {
            if (!typesByName.TryGetValue(className, out var type)) {
                foreach (var asm in AppDomain.CurrentDomain.GetAssemblies()) {
                    Type[] types;
                    try {
                        types = asm.GetTypes();
                    } catch (System.Reflection.ReflectionTypeLoadException e) {
                        types = e.Types;
                    }
                    foreach (var t in types)
                        if (t != null && t.Name == className && typeof(Component).IsAssignableFrom(t) && !t.IsAbstract) type = t;
                    if (type != null) break;
                }
                typesByName[className] = type;
            }
            if (type == null) {
                Debug.LogError("AddComponent: no component class is called '" + className + "'");
                return null;
            }
            return AddComponent(type);
        }

        public void SendMessage(string methodName) { Runtime.Send(this, methodName, Runtime.NoValue); }

        public void SendMessage(string methodName, object value) { Runtime.Send(this, methodName, value); }


        /// <summary>Sends the message to this object and then to each parent.</summary>
        public void SendMessageUpwards(string methodName, object value)
        {
            for (var t = transform; t != null; t = t.parent) Runtime.Send(t.gameObject, methodName, value);
        }

        /// <summary>Sends the message to this object and all its children.</summary>
        internal void BroadcastMessage(string methodName, object value)
        {
            Runtime.Send(this, methodName, value);
            foreach (var t in transform.children.ToArray()) t.gameObject.BroadcastMessage(methodName, value);
        }

        /// <summary>The first active scene object of that name.</summary>
        public static GameObject Find(string name)
        {
            foreach (var go in Runtime.objects.ToArray())
                if (go.activeInHierarchy && go.name == name) return go;
            return null;
        }
    }
}
