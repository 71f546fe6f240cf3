// Stand-in for the Unity engine: mouse and touch input. Skeleton.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
        public Vector2 deltaPosition;
        public float deltaTime;
    }

    public enum TouchPhase { Moved, Ended }

    public sealed class Input
    {
        public static Vector3 mousePosition;
        public static int touchCount;
        public static Touch GetTouch(int index) { return default; }
        public static bool GetMouseButtonDown(int button) { return default; }
        public static bool GetMouseButtonUp(int button) { return default; }

        // Host.Step calls this first in each frame: what Host.Mouse/Host.Touches set becomes this frame's input,
        // and NGUI's clicks, presses and releases reach the object under the mouse.
        internal static void BeginFrame() { }
        internal static void Reset() { }
        // Host.Mouse and Host.Touches hand on here: the state for the next frame.
        internal static void SetMouse(Vector3 position, bool held) { }
        internal static void SetTouches(Touch[] touches) { }
    }
}
