// Stand-in for NGUI 2's tweeners: TweenColor moves a widget's colour frame by frame.
using System;
using UnityEngine;

/// <summary>Runs for duration seconds from when it is begun, then disables itself.</summary>
public class TweenColor : MonoBehaviour
{
    internal float duration = 1;
    internal Color from, to;
    float factor;

    void Update()
    {
        factor = duration > 0 ? Math.Min(1, factor + Time.deltaTime / duration) : 1;
        GetComponent<UIWidget>().color = new Color(from.r + (to.r - from.r) * factor, from.g + (to.g - from.g) * factor,
            from.b + (to.b - from.b) * factor, from.a + (to.a - from.a) * factor);
        if (factor >= 1)
            enabled = false;
    }

    /// <summary>Moves the colour of go's widget to color over duration seconds (the tweener added if missing, restarted).</summary>
    public static TweenColor Begin(GameObject go, float duration, Color color)
    {
        TweenColor tween = go.GetComponent<TweenColor>() ?? go.AddComponent<TweenColor>();
        tween.duration = duration;
        tween.factor = 0;
        tween.enabled = true;
        tween.from = go.GetComponent<UIWidget>().color;
        tween.to = color;
        return tween;
    }
}
