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

        /// <summary>Logs "GUI.DrawTexture" with the rect, where the matrix puts its corner and the colour.</summary>
        public static void DrawTexture(Rect position, Texture image)
        {
            Matrix4x4 m = matrix;
            Host.Log.Add(string.Format("GUI.DrawTexture {0},{1} {2}x{3} at {4},{5} colour {6},{7},{8},{9}", position.x, position.y,
                position.width, position.height, m.m00 * position.x + m.m01 * position.y + m.m03,
                m.m10 * position.x + m.m11 * position.y + m.m13, color.r, color.g, color.b, color.a));
        }
    }

    public class GUIUtility
    {
        public static void ScaleAroundPivot(Vector2 scale, Vector2 pivotPoint)
        {
            AroundPivot(pivotPoint, scale.x, 0, 0, scale.y);
        }

        /// <summary>Turns by angle degrees, clockwise on screen (GUI y grows downward).</summary>
        public static void RotateAroundPivot(float angle, Vector2 pivotPoint)
        {
            float c = (float)Math.Cos(angle * Math.PI / 180), s = (float)Math.Sin(angle * Math.PI / 180);
            AroundPivot(pivotPoint, c, -s, s, c);
        }

        // GUI.matrix becomes (move pivot to 0, apply the 2x2 [a b; c d], move back) * GUI.matrix.
        static void AroundPivot(Vector2 p, float a, float b, float c, float d)
        {
            Matrix4x4 m = Matrix4x4.identity;
            m.m00 = a; m.m01 = b; m.m10 = c; m.m11 = d;
            m.m03 = p.x - (a * p.x + b * p.y);
            m.m13 = p.y - (c * p.x + d * p.y);
            GUI.matrix = m * GUI.matrix;
        }
    }
}
