using UnityEngine;
using System.Collections;
using Holoville.HOTween;

/// <summary>
/// Text effects on a label's object: the text scaled in, or written letter by letter; then the
/// callback runs.
/// </summary>
public class TextAppearanceScript : MonoBehaviour {
    public delegate void OnCompleteDelegate();

    /// <summary>
    /// Sets the text and grows the object from nothing to its current scale over time.
    /// </summary>
    public static void ScaleTextEffect(GameObject obj, string text, float time, OnCompleteDelegate callBack)
    {
        obj.GetComponent<UILabel>().text = text;
        Vector3 scale = obj.transform.localScale;
        obj.transform.localScale = Vector3.zero;
        HOTween.To(obj.transform, time, new TweenParms().Prop("localScale", scale).Ease(EaseType.EaseOutBack)
                   .OnComplete(() => Done(callBack)));
    }

    /// <summary>
    /// Writes the text one letter every time seconds; a new call on the object stops the last one.
    /// </summary>
    public static void WriteTextEffect(GameObject obj, string text, float time, OnCompleteDelegate callBack)
    {
        TextAppearanceScript script = obj.GetComponent<TextAppearanceScript>();
        if (script == null)
            script = obj.AddComponent<TextAppearanceScript>();
        script.StopAllCoroutines();
        script.StartCoroutine(script.Write(obj.GetComponent<UILabel>(), text, time, callBack));
    }

    IEnumerator Write(UILabel label, string text, float time, OnCompleteDelegate callBack)
    {
        label.text = string.Empty;
        for (int i = 1; i <= text.Length; i++) {
            yield return new WaitForSeconds(time);
            label.text = text.Substring(0, i);
        }
        Done(callBack);
    }

    static void Done(OnCompleteDelegate callBack)
    {
        if (callBack != null)
            callBack();
    }
}
