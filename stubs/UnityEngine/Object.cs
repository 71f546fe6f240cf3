// Stand-in for the Unity engine: UnityEngine.Object — names, "destroyed equals null", Destroy, Instantiate, FindObjectsOfType.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public partial class Object
    {
        string objectName;
        internal bool destroyed;

        /// <summary>The name; a component answers its GameObject's name.</summary>
        public string name {
            get { return this is Component c && c.gameObject != null ? c.gameObject.name : objectName; }
            set {
                if (this is Component c && c.gameObject != null) c.gameObject.name = value;
                else objectName = value;
            }
        }

        /// <summary>Destroys the object at the end of the frame (a GameObject with its children and components).</summary>
        public static void Destroy(Object obj) { Runtime.Destroy(obj); }

        public static Object Instantiate(Object original) { return Clone(original, null, null); }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Clone(original, position, rotation);
        }

        /// <summary>Components (or GameObjects) of a type on live, active objects, as an array of that type.</summary>
        public static Object[] FindObjectsOfType(Type type)
        {
            var found = new List<Object>();
            foreach (var go in Runtime.objects) {
                if (!go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) found.Add(go);
                foreach (var c in go.components)
                    if (!c.destroyed && type.IsInstanceOfType(c)) found.Add(c);
            }
            var result = (Object[])Array.CreateInstance(type, found.Count);
            found.CopyTo(result);
            return result;
        }

        public static Object FindObjectOfType(Type type)
        {
            var all = FindObjectsOfType(type);
            return all.Length > 0 ? all[0] : null;
        }

        public static implicit operator bool(Object exists) { return !IsNull(exists); }

        public static bool operator ==(Object x, Object y)
        {
            bool xn = IsNull(x), yn = IsNull(y);
            return xn || yn ? xn && yn : ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y) { return !(x == y); }

        public override bool Equals(object o) { return (o == null || o is Object) && this == (Object)o; }

        public override int GetHashCode() { return base.GetHashCode(); }

        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

        // Instantiate: a copy of the whole hierarchy; references into it point at the copies.
        static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            if (IsNull(original)) throw new ArgumentException("Instantiate: there is nothing to copy (null or destroyed).");
            var source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null) {
                // A plain Object is cloned field by field, so any reference it holds is shared
                // with the original. Unity instead copies the serialized state of such objects,
                // for example a ScriptableObject.
                var copy = (Object)original.MemberwiseClone();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var root = CopyTree(source, null, map);
            foreach (var pair in map)
                if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
            root.name = source.name + "(Clone)";
            if (position.HasValue) {
                root.transform.position = position.Value;
                root.transform.rotation = rotation.Value;
            }
            Runtime.Refresh(root);
            return (Object)map[original];
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<object, object> map)
        {
            var go = new GameObject(source.name);
            go.activeSelf = source.activeSelf;
            go.isStatic = source.isStatic;
            go.layer = source.layer;
            Transform s = source.transform, t = go.transform;
            t.localPosition = s.localPosition;
            t.localRotation = s.localRotation;
            t.localScale = s.localScale;
            if (parent != null) t.Link(parent);
            map[source] = go;
            map[s] = t;
            foreach (var c in source.components) {
                if (c is Transform || c.destroyed) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.gameObject = go;
                copy.isEnabled = c.isEnabled;
                go.components.Add(copy);
                map[c] = copy;
            }
            foreach (var child in s.children) CopyTree(child.gameObject, t, map);
            return go;
        }

        // As Unity's serialization: the engine's own components copy their state, game scripts the fields Unity
        // serializes (public, of a type it can store); the rest, and [NonSerialized] fields,
        // keep the values a new instance starts with. [Serializable] classes are copied, not shared.
        static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (var t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(flags)) {
                    if (f.IsDefined(typeof(NonSerializedAttribute))) continue;
                    // Only public fields of game scripts are copied, and SerializeField is not
                    // looked at. Unity also copies private fields marked [SerializeField], so
                    // those keep their fresh-instance values here.
                    if (t.Assembly == typeof(Object).Assembly || f.IsPublic && Stored(f.FieldType))
                        f.SetValue(to, Remap(f.GetValue(from), map));
                }
        }

        static bool Stored(Type t)
        {
            if (t.IsArray) return Stored(t.GetElementType());
            if (t.IsGenericType) return t.GetGenericTypeDefinition() == typeof(List<>) && Stored(t.GetGenericArguments()[0]);
            // Structs count as stored only when they come from this engine assembly. Unity also
            // serializes a game's own [Serializable] structs, which are left at their default
            // values here.
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
                || (t.IsValueType ? t.Assembly == typeof(Object).Assembly : PlainSerializable(t));
        }

        static bool PlainSerializable(Type t)
        {
            return t.IsClass && !typeof(Object).IsAssignableFrom(t) && t.IsDefined(typeof(SerializableAttribute), false)
                && !t.Assembly.GetName().Name.StartsWith("System");
        }

        static object Remap(object value, Dictionary<object, object> map)
        {
            // A null field stays null in the copy. Unity's serializer gives a null field of a
            // [Serializable] class a new instance instead.
            if (value == null) return null;
            if (map.TryGetValue(value, out var copy)) return copy;
            if (value is Array array) {
                var a = (Array)array.Clone();
                for (int i = 0; i < a.Length; i++) a.SetValue(Remap(a.GetValue(i), map), i);
                return a;
            }
            var type = value.GetType();
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) {
                var list = (IList)Activator.CreateInstance(type);
                foreach (var item in (IList)value) list.Add(Remap(item, map));
                return list;
            }
            if (!PlainSerializable(type)) return value;
            copy = Activator.CreateInstance(type, true);
            CopyFields(value, copy, map);
            return copy;
        }
    }
}
