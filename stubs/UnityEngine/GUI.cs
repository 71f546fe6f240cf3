// Stand-in for the Unity engine: the immediate-mode GUI calls. Nothing is drawn; each DrawTexture is logged.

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
            GUI.matrix = Matrix4x4.TRS(pivot, rotation, scale) * Matrix4x4.TRS(new Vector3(-pivot.x, -pivot.y, 0), Quaternion.identity, Vector3.one) * GUI.matrix;
        }
    }

    public partial struct Matrix4x4
    {
        internal static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s)
        {
            Vector3 x = q * new Vector3(s.x, 0, 0), y = q * new Vector3(0, s.y, 0), z = q * new Vector3(0, 0, s.z);
            return new Matrix4x4 {
                m00 = x.x, m01 = y.x, m02 = z.x, m03 = pos.x,
                m10 = x.y, m11 = y.y, m12 = z.y, m13 = pos.y,
                m20 = x.z, m21 = y.z, m22 = z.z, m23 = pos.z, m33 = 1
            };
        }

        internal Vector3 MultiplyPoint3x4(Vector3 p)
        {
            return new Vector3(m00 * p.x + m01 * p.y + m02 * p.z + m03, m10 * p.x + m11 * p.y + m12 * p.z + m13, m20 * p.x + m21 * p.y + m22 * p.z + m23);
        }
    }
}
