/*
 * Draws straight lines in immediate-mode GUI by stretching and rotating a single 1x1 texture, so
 * it must be called where GUI drawing is allowed, such as OnGUI. The overloads fill in
 * GUI.contentColor and width 1 and forward to the Vector2 version. A Rect is read as a line from
 * its corner (x, y) to (x + width, y + height).
 */
using UnityEngine;

public class Drawing
{
	public static Texture2D lineTex;

	public static void DrawLine(Rect rect)
	{
		DrawLine(rect, GUI.contentColor, 1);
	}

	public static void DrawLine(Rect rect, Color color)
	{
		DrawLine(rect, color, 1);
	}

	public static void DrawLine(Rect rect, float width)
	{
		DrawLine(rect, GUI.contentColor, width);
	}

	public static void DrawLine(Rect rect, Color color, float width)
	{
		DrawLine(new Vector2(rect.x, rect.y), new Vector2(rect.x + rect.width, rect.y + rect.height), color, width);
	}

	public static void DrawLine(Vector2 pointA, Vector2 pointB)
	{
		DrawLine(pointA, pointB, GUI.contentColor, 1);
	}

	public static void DrawLine(Vector2 pointA, Vector2 pointB, Color color)
	{
		DrawLine(pointA, pointB, color, 1);
	}

	public static void DrawLine(Vector2 pointA, Vector2 pointB, float width)
	{
		DrawLine(pointA, pointB, GUI.contentColor, width);
	}

	public static void DrawLine(Vector2 pointA, Vector2 pointB, Color color, float width)
	{
		var matrix = GUI.matrix;

		if (!lineTex) lineTex = new Texture2D(1, 1);
		var savedColor = GUI.color;
		GUI.color = color;
		// Vector3.Angle gives only 0 to 180 degrees, so the sign is set from whether B lies above
		// or below A.
		var angle = Vector3.Angle(pointB - pointA, Vector2.right);
		if (pointA.y > pointB.y) angle = -angle;
		GUIUtility.ScaleAroundPivot(new Vector2((pointB - pointA).magnitude, width), new Vector2(pointA.x, pointA.y + 0.5f));
		GUIUtility.RotateAroundPivot(angle, pointA);
		GUI.DrawTexture(new Rect(pointA.x, pointA.y, 1, 1), lineTex);
		GUI.matrix = matrix;
		GUI.color = savedColor;
	}
}
