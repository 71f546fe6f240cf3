// Stand-in for NGUI 2's tweeners: TweenColor moves a widget's colour frame by frame.
using System;
using UnityEngine;

/// <summary>Runs for duration seconds from when it is begun, then disables itself.</summary>
public abstract class UITweener : MonoBehaviour
{
    public float duration = 1;
    float factor;

    /// <summary>The tweener of type T on go (added if missing), restarted.</summary>
    protected static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T comp = go.GetComponent<T>() ?? go.AddComponent<T>();
        comp.duration = duration;
        comp.factor = 0;
        comp.enabled = true;
        return comp;
    }

    protected void Update()
    {
        factor = duration > 0 ? Math.Min(1, factor + Time.deltaTime / duration) : 1;
        Sample(factor);
        if (factor >= 1)
            enabled = false;
    }

    /// <summary>Sets the tweened value at factor 0..1.</summary>
    protected abstract void Sample(float factor);
}

public class TweenColor : UITweener
{
    public Color from, to;

    protected override void Sample(float t)
    {
        GetComponent<UIWidget>().color = new Color(from.r + (to.r - from.r) * t, from.g + (to.g - from.g) * t,
            from.b + (to.b - from.b) * t, from.a + (to.a - from.a) * t);
    }

    /// <summary>Moves the colour of go's widget to color over duration seconds.</summary>
    public static TweenColor Begin(GameObject go, float duration, Color color)
    {
        TweenColor comp = Begin<TweenColor>(go, duration);
        comp.from = go.GetComponent<UIWidget>().color;
        comp.to = color;
        return comp;
    }
}
