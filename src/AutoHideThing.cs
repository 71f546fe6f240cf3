/*
 * Moves an object up by the given offset while fading its material toward alpha 0.2, then destroys
 * the object when the move tween finishes; both tweens wait the same delay.
 */
using UnityEngine;
using Holoville.HOTween;

public class AutoHideThing : MonoBehaviour
{
	public static void TweenUpAndHide(GameObject obj,Vector3 distance, float time, float delay)
	{
		Vector3 upPos = obj.transform.position + distance;
		Color newColor = obj.transform.renderer.material.color;
		newColor.a = 0.2f;
		HOTween.To(obj.transform, time, new TweenParms().Prop("position", upPos).OnComplete(
				delegate {
					Destroy(obj);
					}).Delay(delay));
		HOTween.To(obj.transform.renderer.material, time, new TweenParms().Prop("color", newColor).Delay(delay));
	}
}
