/*
 * Static helpers that activate a UI object and play an appearance effect on it, passing the
 * caller's callback through to run when the effect ends. The text helpers hand their work to
 * TextAppearanceScript. For a null object they invoke the callback at once, so callers still
 * continue.
 */
using System;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using UnityEngine;

public class EffectsScript: MonoBehaviour {
	
	private static TextAppearanceScript.OnCompleteDelegate _callBack;

	public static void ShowSparksText(GameObject gmo, GameObject sparkPrefab, string value_, TextAppearanceScript.OnCompleteDelegate callBack) {
		var textGO = gmo;
		
		if (textGO == null)
		{
			if (callBack != null)
				callBack();
			
			return;
		}

		textGO.active = true;
		TextAppearanceScript.ScaleTextEffect(textGO, value_, 0.3f, callBack);
		
		// Sets the layer on the prefab itself, so this instance and later ones are created on
		// layer 8.
		sparkPrefab.layer = 8;
		
		// The spark is placed 5 units along negative z from the text, turned 180 degrees about y
		// and parented under the text's parent.
		var spark = ((GameObject)UnityEngine.Object.Instantiate(sparkPrefab, textGO.transform.position + new Vector3(0, 0, -5), textGO.transform.rotation));
		spark.transform.Rotate(new Vector3(0, 180, 0));
		spark.name = "spark";
		spark.transform.parent = textGO.transform.parent;
	}

	public static void ShowTextScale(GameObject gmo, string value_, TextAppearanceScript.OnCompleteDelegate callBack) {
		var textGO = gmo;
		
		if (textGO == null)
		{
			if (callBack != null)
				callBack();
			
			return;
		}

		textGO.active = true;
		TextAppearanceScript.ScaleTextEffect(textGO, value_, 0.5f, callBack);
	}
	
	public static void WriteTextInFieldWithEffect(GameObject gmo, string value_, TextAppearanceScript.OnCompleteDelegate callBack) {
		var textGO = gmo;
		
		if (textGO == null)
		{
			if (callBack != null)
				callBack();
			
			return;
		}
		
		textGO.active = true;
		TextAppearanceScript.WriteTextEffect(textGO, value_, 0.02f, callBack);
	}

	
	public static void ShowScaleAppearance(GameObject gmo, TextAppearanceScript.OnCompleteDelegate callBack) {
		// Kept in one static field, so a second call before the first tween finishes replaces it,
		// and both completions then invoke the newer callback.
		_callBack = callBack;

		var uiGO = gmo;
		// The current scale becomes the tween target; the object starts from zero and overshoots
		// slightly with EaseOutBack.
		var final_scale = new Vector3(uiGO.transform.localScale.x, uiGO.transform.localScale.y, uiGO.transform.localScale.z);
		uiGO.transform.localScale = new Vector3(0, 0, 0);
		uiGO.active = true;
		
		HOTween.To(uiGO.transform, 0.5f, new TweenParms().
		           Prop("localScale", final_scale).
		           		Ease(EaseType.EaseOutBack).OnComplete(OnComplete));
	}

	private static void OnComplete()
	{
		if (_callBack != null)
			_callBack();
	}
}
