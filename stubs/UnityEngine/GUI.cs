// Stand-in for the Unity engine: the immediate-mode GUI calls. Nothing is drawn; each DrawTexture is logged.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class GUI
    {
        public static Color contentColor { get; set; } = Color.white;
        public static Color color { get; set; } = Color.white;
        public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;

        /// <summary>Logs "GUI.DrawTexture" with the rect, where GUI.matrix puts its corner, and GUI.color.</summary>
        public static void DrawTexture(Rect position, Texture image)
        {
            Host.Log.Add("GUI.DrawTexture " + position + " at " + matrix.MultiplyPoint3x4(new Vector3(position.x, position.y, 0)) + " " + color);
        }
    }

    public class GUIUtility
    {
        public static void ScaleAroundPivot(Vector2 scale, Vector2 pivotPoint)
        {
            AroundPivot(pivotPoint, Quaternion.identity, new Vector3(scale.x, scale.y, 1));
        }

        /// <summary>Turns by angle degrees, clockwise on screen (GUI y grows downward).</summary>
        public static void RotateAroundPivot(float angle, Vector2 pivotPoint)
        {
            AroundPivot(pivotPoint, Quaternion.Euler(0, 0, angle), Vector3.one);
        }

        // GUI.matrix is applied after turning and scaling about the pivot.
        static void AroundPivot(Vector2 pivot, Quaternion rotation, Vector3 scale)
        {
            GUI.matrix = Matrix4x4.TRS(pivot, rotation, scale) * Matrix4x4.TRS(-pivot, Quaternion.identity, Vector3.one) * GUI.matrix;
        }
    }
}
