// Stand-in for the NGUI widgets: skeleton.
using System;
using System.Collections;
using System.Collections.Generic;

// =====================================================================================
public class UIWidget : UnityEngine.MonoBehaviour
{
    public UnityEngine.Color color { get; set; }
    public float alpha { get; set; }
    public virtual void MakePixelPerfect() { }
}

public class UILabel : UIWidget
{
    public string text { get; set; }
}

public class UIAtlas : UnityEngine.MonoBehaviour
{
    public class Sprite
    {
        public UnityEngine.Rect outer;
    }
}

public class UISprite : UIWidget
{
    public string spriteName { get; set; }
    public UIAtlas.Sprite sprite;
}

public class UIFilledSprite : UISprite
{
    public float fillAmount { get; set; }
}

public class UIPanel : UnityEngine.MonoBehaviour
{
    public UnityEngine.Vector4 clipRange { get; set; }
}

public class UIRoot : UnityEngine.MonoBehaviour
{
    public static void Broadcast(string funcName) { }
}

public class UITweener : UnityEngine.MonoBehaviour { }
public class TweenColor : UITweener
{
    public static TweenColor Begin(UnityEngine.GameObject go, float duration, UnityEngine.Color color) { return default; }
}

public class Localization : UnityEngine.MonoBehaviour
{
    public static Localization instance;
    public string Get(string key) { return default; }
}

public class UILocalize : UnityEngine.MonoBehaviour
{
    public string key;
}

public class UIImageButton : UnityEngine.MonoBehaviour { }

