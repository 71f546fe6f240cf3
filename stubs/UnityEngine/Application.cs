// Stand-in for the Unity engine: time, logging, the application (levels, platform, network, paths, quit), the
// screen and PlayerPrefs.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public partial class Time
    {
        internal static double now;

        /// <summary>Seconds of game time since the start (scaled by timeScale).</summary>
        public static float time { get { return (float)now; } }
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1;
        public static int frameCount { get; internal set; }

        internal static void Reset()
        {
            now = 0;
            deltaTime = 0;
            timeScale = 1;
            frameCount = 0;
        }

        internal static void Advance(float seconds)
        {
            frameCount++;
            deltaTime = seconds * timeScale;
            now += deltaTime;
        }
    }

    /// <summary>Prints and appends to Host.Log.</summary>
    public sealed partial class Debug
    {
        public static void Log(object message) { Write("", message); }
        public static void LogWarning(object message) { Write("Warning: ", message); }
        public static void LogError(object message) { Write("Error: ", message); }

        static void Write(string kind, object message)
        {
            var text = message == null ? "Null" : message.ToString();
            Host.Log.Add(text);
            Console.WriteLine(kind + text);
        }
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public sealed partial class Application
    {
        /// <summary>The level loaded last.</summary>
        public static string loadedLevelName { get; internal set; } = "";

        /// <summary>Loads a level: the scene's objects are destroyed (not those kept with DontDestroyOnLoad) and the
        /// host's builder for the name runs. Inside a frame this happens at the end of the frame.</summary>
        public static void LoadLevel(string name)
        {
            if (Runtime.inFrame) Runtime.pendingLevel = name;
            else Runtime.LoadLevel(name);
        }

        /// <summary>The machine this runs on.</summary>
        public static RuntimePlatform platform {
            get {
                return OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer
                    : OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;
            }
        }

        /// <summary>Reachable unless the host sets Host.Reachability.</summary>
        public static NetworkReachability internetReachability { get { return Host.Reachability; } }

        public static string persistentDataPath { get { return Host.DataPath; } }

        /// <summary>Sends OnApplicationQuit to the scene, logs and sets Host.QuitCalled; the host decides what
        /// quitting means.</summary>
        public static void Quit()
        {
            Runtime.SendAll("OnApplicationQuit", Runtime.NoValue);
            Debug.Log("Application.Quit");
            Host.QuitCalled = true;
        }
    }

    public sealed partial class Screen
    {
        public static int width { get; internal set; } = 1280;
        public static int height { get; internal set; } = 720;
        public static int sleepTimeout { get; set; } = -2;
    }

    /// <summary>Keys and values kept in the file PlayerPrefs.txt under Application.persistentDataPath.</summary>
    public sealed partial class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string loadedFrom;

        static string File { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        static Dictionary<string, string> Values {
            get {
                if (values != null && loadedFrom == File) return values;
                loadedFrom = File;
                values = new Dictionary<string, string>();
                if (System.IO.File.Exists(File))
                    foreach (var line in System.IO.File.ReadAllLines(File)) {
                        int tab = line.IndexOf('\t');
                        if (tab > 0) values[Unescape(line.Substring(0, tab))] = Unescape(line.Substring(tab + 1));
                    }
                return values;
            }
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static int GetInt(string key, int defaultValue = 0) { return Values.TryGetValue(key, out var v) && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out var i) ? i : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0) { return Values.TryGetValue(key, out var v) && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out var f) ? f : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return Values.TryGetValue(key, out var v) ? v : defaultValue; }
        public static void SetInt(string key, int value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }
        public static void SetFloat(string key, float value) { Set(key, value.ToString("R", CultureInfo.InvariantCulture)); }
        public static void SetString(string key, string value) { Set(key, value); }

        public static void DeleteKey(string key)
        {
            Values.Remove(key);
            Save();
        }

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }

        public static void Save()
        {
            var sb = new StringBuilder();
            foreach (var kv in Values) sb.Append(Escape(kv.Key)).Append('\t').Append(Escape(kv.Value)).Append('\n');
            Directory.CreateDirectory(Application.persistentDataPath);
            System.IO.File.WriteAllText(File, sb.ToString());
        }

        static void Set(string key, string value)
        {
            Values[key] = value;
            Save();
        }

        internal static void Reset() { values = null; }

        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }

        static string Unescape(string s)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++) {
                if (s[i] != '\\' || i + 1 == s.Length) {
                    sb.Append(s[i]);
                    continue;
                }
                char c = s[++i];
                sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
            }
            return sb.ToString();
        }
    }
}
