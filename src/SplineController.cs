using UnityEngine;

/// <summary>
/// Sits on a movie camera: StartMove runs the camera through the points, in order, along a smooth
/// (Catmull-Rom) curve, each stretch taking an equal part of the duration.
/// </summary>
public class SplineController : MonoBehaviour {
    public Transform[] points;
    public float duration = 5.0f;

    float elapsed;
    bool moving;

    public void StartMove()
    {
        elapsed = 0;
        moving = true;
        transform.position = points[0].position;
    }

    void Update()
    {
        if (!moving)
            return;
        elapsed += Time.deltaTime;
        if (elapsed >= duration) {
            moving = false;
            transform.position = points[points.Length - 1].position;
            return;
        }
        float f = elapsed / duration * (points.Length - 1);
        int i = (int)f;
        transform.position = PointOnCurve(i, f - i);
    }

    /// <summary>
    /// The point at t (0..1) between points i and i+1; the ends repeat their own point.
    /// </summary>
    Vector3 PointOnCurve(int i, float t)
    {
        Vector3 p0 = points[i > 0 ? i - 1 : i].position;
        Vector3 p1 = points[i].position;
        Vector3 p2 = points[i + 1].position;
        Vector3 p3 = points[i + 2 < points.Length ? i + 2 : i + 1].position;
        float t2 = t * t, t3 = t2 * t;
        return (p1 * 2 + (p2 - p0) * t + (p0 * 2 - p1 * 5 + p2 * 4 - p3) * t2 + (p1 * 3 - p0 - p2 * 3 + p3) * t3) * 0.5f;
    }
}
