// Stand-in for the Unity engine: objects, components, messages, coroutines, maths, time, resources, scenes. Skeleton.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }
        public static void Destroy(Object obj) { }
        public static Object Instantiate(Object original) { return default; }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return default; }
        public static Object[] FindObjectsOfType(Type type) { return default; }
        public static Object FindObjectOfType(Type type) { return default; }
        public static implicit operator bool(Object exists) { return default; }
        public static bool operator ==(Object x, Object y) { return default; }
        public static bool operator !=(Object x, Object y) { return default; }
        public override bool Equals(object o) { return default; }
        public override int GetHashCode() { return default; }
    }

    public class Component : Object
    {
        public Transform transform;
        public GameObject gameObject;
        public Renderer renderer;
        public Rigidbody rigidbody;
        public bool active { get; set; }
        public T GetComponent<T>() where T : Component { return default; }
        public void SendMessage(string methodName, object value) { }
        public void BroadcastMessage(string methodName) { }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) { return default; }
        public Coroutine StartCoroutine(string methodName) { return default; }
        public Coroutine StartCoroutine(string methodName, object value) { return default; }
        public void StopCoroutine(string methodName) { }
        public void StopAllCoroutines() { }
    }

    public sealed class Coroutine { }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction { public WaitForSeconds(float seconds) { } }

    public sealed class GameObject : Object
    {
        public Transform transform;
        public GameObject gameObject;
        public Renderer renderer;
        public Rigidbody rigidbody;
        public Collider collider;
        public bool active { get; set; }
        public bool isStatic { get; set; }
        public int layer { get; set; }
        public void SetActive(bool value) { }
        public void SetActiveRecursively(bool state) { }
        public T GetComponent<T>() where T : Component { return default; }
        public Component GetComponent(string type) { return default; }
        public T[] GetComponentsInChildren<T>() where T : Component { return default; }
        public T AddComponent<T>() where T : Component { return default; }
        public Component AddComponent(string className) { return default; }
        public void SendMessage(string methodName) { }
        public void SendMessage(string methodName, object value) { }
        public void SendMessageUpwards(string methodName, object value) { }
        public static GameObject Find(string name) { return default; }
    }

    public class Transform : Component, IEnumerable
    {
        public Vector3 position { get; set; }
        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; }
        public Vector3 localEulerAngles { get; set; }
        public Quaternion rotation { get; set; }
        public Transform parent { get; set; }
        public int childCount;
        public Transform GetChild(int index) { return default; }
        public Transform Find(string name) { return default; }
        public Transform FindChild(string name) { return default; }
        public void Rotate(Vector3 eulerAngles) { }
        public void LookAt(Vector3 worldPosition) { }
        public IEnumerator GetEnumerator() { return default; }
    }

    public class Renderer : Component
    {
        public Material material { get; set; }
        public Material[] materials { get; set; }
    }

    public class Material : Object
    {
        public Color color { get; set; }
    }

    public class Texture : Object { }

    public class Texture2D : Texture { public Texture2D(int width, int height) { } }

    public class TextAsset : Object { public string text; }

    public sealed class Animation : Behaviour { public void CrossFade(string animation) { } }

    public sealed class NavMeshAgent : Behaviour
    {
        public bool SetDestination(Vector3 target) { return default; }
        public void Stop() { }
    }

    public sealed class ParticleSystem : Component { }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 right;
        public float magnitude;
        public static Vector2 operator -(Vector2 a, Vector2 b) { return default; }
        public static implicit operator Vector3(Vector2 v) { return default; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero;
        public static Vector3 forward;
        public void Normalize() { }
        public static Vector3 Normalize(Vector3 value) { return default; }
        public static float Distance(Vector3 a, Vector3 b) { return default; }
        public static Vector3 Scale(Vector3 a, Vector3 b) { return default; }
        public static float Magnitude(Vector3 a) { return default; }
        public static float Angle(Vector3 from, Vector3 to) { return default; }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return default; }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return default; }
        public static Vector3 operator *(Vector3 a, float d) { return default; }
        public static Vector3 operator /(Vector3 a, float d) { return default; }
    }

    public struct Vector4 { public float w; }

    public struct Quaternion { }

    public struct Matrix4x4 { }

    public struct Color
    {
        public float a;
        public Color(float r, float g, float b) { a = 1; }
        public Color(float r, float g, float b, float a) { this.a = a; }
        public static Color red;
        public static Color green;
        public static Color white;
        public static Color gray;
        public static Color operator /(Color a, float b) { return default; }
    }

    public struct Rect
    {
        public Rect(float x, float y, float width, float height) { }
        public float x { get; set; }
        public float y { get; set; }
        public float width { get; set; }
        public float height { get; set; }
    }

    public class Time
    {
        public static float time;
        public static float deltaTime;
        public static float timeScale { get; set; }
    }

    public struct Mathf
    {
        public const float Infinity = float.PositiveInfinity;
        public static int Min(int a, int b) { return default; }
        public static float Max(float a, float b) { return default; }
        public static int Clamp(int value, int min, int max) { return default; }
        public static float Clamp(float value, float min, float max) { return default; }
        public static int FloorToInt(float f) { return default; }
        public static float Floor(float f) { return default; }
        public static float Abs(float f) { return default; }
        public static float Round(float f) { return default; }
    }

    public sealed class Random { public static float value; }

    public sealed class Debug
    {
        public static void Log(object message) { }
        public static void LogWarning(object message) { }
    }

    public sealed class Resources
    {
        public static Object Load(string path) { return default; }
        public static Object Load(string path, Type systemTypeInstance) { return default; }
    }

    public enum RuntimePlatform { Android }

    public enum NetworkReachability { NotReachable }

    public sealed class Application
    {
        public static string loadedLevelName;
        public static RuntimePlatform platform;
        public static NetworkReachability internetReachability;
        public static void Quit() { }
    }

    public sealed class Screen
    {
        public static int width;
        public static int height;
        public static int sleepTimeout { get; set; }
    }
}
