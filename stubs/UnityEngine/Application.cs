// Stand-in for the Unity engine: time, logging, the application (levels, platform, network, paths, quit) and the
// screen.
using System;

namespace UnityEngine
{
    public partial class Time
    {
        internal static double now;

        /// <summary>Seconds of game time since the start (scaled by timeScale).</summary>
        public static float time { get { return (float)now; } }
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1;
        internal static int frameCount { get; set; }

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
        internal static void LogError(object message) { Write("Error: ", message); }

        static void Write(string kind, object message)
        {
            var text = message == null ? "Null" : message.ToString();
            Host.Log.Add(text);
            Console.WriteLine(kind + text);
        }
    }

    public enum RuntimePlatform
    {
        LinuxPlayer, OSXPlayer, WindowsPlayer, Android
    }

    public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

    public sealed partial class Application
    {
        /// <summary>The level loaded last.</summary>
        public static string loadedLevelName { get; internal set; } = "";

        /// <summary>Loads a level: the scene's objects are destroyed and the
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
}
