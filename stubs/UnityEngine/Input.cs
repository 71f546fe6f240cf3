// Stand-in for the Unity engine: mouse and touch input, and the press/click events NGUI's UICamera delivers.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>One finger on the screen in this frame.</summary>
    public struct Touch
    {
        internal int fingerId;
        public TouchPhase phase;
        public Vector2 position;
        public Vector2 deltaPosition;
        public float deltaTime;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended }

    /// <summary>
    /// The input of the current frame. The host sets the state for the next frame (Host.Mouse, Host.Touches);
    /// BeginFrame makes it this frame's and derives button edges and touch phases from the previous frame.
    /// </summary>
    public sealed class Input
    {
        static Vector3 nextMouse;
        static bool nextHeld, held, down, up;
        static Touch[] nextTouches = new Touch[0], current = new Touch[0];
        static GameObject pressed;

        public static Vector3 mousePosition { get; private set; }
        public static int touchCount { get { return current.Length; } }
        public static Touch GetTouch(int index) { return current[index]; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && up; }

        // Host.Step calls this first in each frame: what Host.Mouse/Host.Touches set becomes this frame's input,
        // and NGUI's clicks, presses and releases reach the object under the mouse.
        internal static void BeginFrame()
        {
            mousePosition = nextMouse;
            down = nextHeld && !held;
            up = !nextHeld && held;
            held = nextHeld;
            BeginTouches();
            if (down) {
                pressed = ObjectUnderMouse();
                if (pressed != null)
                    pressed.SendMessage("OnPress", true);
            }
            if (up && pressed != null) {
                GameObject go = pressed;
                pressed = null;
                go.SendMessage("OnPress", false);
                if (ObjectUnderMouse() == go)
                    go.SendMessage("OnClick");
            }
        }

        // A finger matches the previous frame's finger with the same id: Began when new, Moved or Stationary
        // after, and Ended for one frame once the host no longer lists it.
        static void BeginTouches()
        {
            var list = new List<Touch>();
            foreach (Touch t in nextTouches) {
                Touch n = t;
                int prev = Array.FindIndex(current, c => c.fingerId == t.fingerId && c.phase != TouchPhase.Ended);
                n.deltaTime = Time.deltaTime;
                if (prev < 0) {
                    n.phase = TouchPhase.Began;
                    n.deltaPosition = new Vector2(0, 0);
                } else {
                    n.deltaPosition = new Vector2(t.position.x - current[prev].position.x, t.position.y - current[prev].position.y);
                    n.phase = n.deltaPosition.x == 0 && n.deltaPosition.y == 0 ? TouchPhase.Stationary : TouchPhase.Moved;
                }
                list.Add(n);
            }
            foreach (Touch c in current) {
                if (c.phase != TouchPhase.Ended && !Array.Exists(nextTouches, t => t.fingerId == c.fingerId)) {
                    Touch e = c;
                    e.phase = TouchPhase.Ended;
                    e.deltaPosition = new Vector2(0, 0);
                    e.deltaTime = Time.deltaTime;
                    list.Add(e);
                }
            }
            current = list.ToArray();
        }

        // As NGUI's UICamera: cameras from the highest depth down, each casting through the mouse against the
        // layers it renders; the nearest hit of the first camera that hits anything.
        static GameObject ObjectUnderMouse()
        {
            var cams = new List<Camera>(Camera.allCameras);
            cams.Sort((a, b) => b.depth.CompareTo(a.depth));
            foreach (Camera cam in cams) {
                RaycastHit hit;
                if (Physics.Raycast(cam.ScreenPointToRay(mousePosition), out hit, Mathf.Infinity, cam.cullingMask))
                    return hit.collider.gameObject;
            }
            return null;
        }

        internal static void Reset()
        {
            nextMouse = mousePosition = Vector3.zero;
            nextHeld = held = down = up = false;
            nextTouches = new Touch[0];
            current = new Touch[0];
            pressed = null;
        }

        // Host.Mouse and Host.Touches hand on here: the state for the next frame.
        internal static void SetMouse(Vector3 position, bool held)
        {
            nextMouse = position;
            nextHeld = held;
        }

        // Fingers are told apart by their order in the host's call.
        internal static void SetTouches(Touch[] touches)
        {
            nextTouches = touches ?? new Touch[0];
            for (int i = 0; i < nextTouches.Length; i++)
                nextTouches[i].fingerId = i;
        }
    }
}
