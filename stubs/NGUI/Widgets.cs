// Stand-in for the NGUI 2 widgets: they keep their state (colour, text, sprite, fill) and draw nothing.
using System.Collections.Generic;
using UnityEngine;

/// <summary>Base of every NGUI widget: a colour whose alpha is the widget's opacity.</summary>
public class UIWidget : MonoBehaviour
{
    Color colorValue = Color.white;

    public Color color { get { return colorValue; } set { colorValue = value; } }

    public float alpha
    {
        get { return colorValue.a; }
        set { colorValue.a = value; }
    }

    /// <summary>Snaps the widget to whole pixels.</summary>
    public virtual void MakePixelPerfect()
    {
        Vector3 p = transform.localPosition;
        transform.localPosition = new Vector3(Mathf.Round(p.x), Mathf.Round(p.y), p.z);
    }
}

public class UILabel : UIWidget
{
    public string text { get; set; }
}

/// <summary>A sprite sheet: the named sprites and their pixel rects.</summary>
public class UIAtlas : MonoBehaviour
{
    public class Sprite
    {
        public string name;
        public Rect outer;
    }

    public List<Sprite> spriteList = new List<Sprite>();
}

public class UISprite : UIWidget
{
    public UIAtlas atlas;
    public string spriteName { get; set; }

    /// <summary>The atlas's sprite of this name; missing art is a blank sprite of no size.</summary>
    public UIAtlas.Sprite sprite
    {
        get { return (atlas != null ? atlas.spriteList.Find(s => s.name == spriteName) : null) ?? new UIAtlas.Sprite { name = spriteName }; }
    }

    /// <summary>Also sizes the widget to its sprite's pixels.</summary>
    public override void MakePixelPerfect()
    {
        base.MakePixelPerfect();
        Rect r = sprite.outer;
        if (r.width > 0 && r.height > 0)
            transform.localScale = new Vector3(r.width, r.height, 1);
    }
}

/// <summary>A sprite shown in part: fillAmount from 0 (empty) to 1 (full).</summary>
public class UIFilledSprite : UISprite
{
    float fillValue = 1;

    public float fillAmount
    {
        get { return fillValue; }
        set { fillValue = Mathf.Clamp(value, 0, 1); }
    }
}
