/*
 * Shows a one-off message. Start stores the label statically and hides it; Show then fades the
 * text in over 1 s, and 3 s later Hide fades it out over 2 s. Show needs Start to have run first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FirstCaptureTextBS : MonoBehaviour {
	public static UILabel label;
	public static FirstCaptureTextBS ins;

	// Use this for initialization
	void Start () {
		ins = this;
		label = gameObject.GetComponent<UILabel>();
		gameObject.active = false;
	}

	public static void Show(string text) {
		Debug.Log ("FirstCaptureTextBS show "+text);
		label.text = text;
		label.alpha = 0;
		label.gameObject.active = true;
		Color col = label.color;
		col.a = 1;
		TweenColor.Begin (label.gameObject, 1, col);
		ins.StartCoroutine("Hide", 3);

	}
	
	IEnumerator Hide(float time) {
		yield return new WaitForSeconds(time);
		
		Color nCol = label.color;
		nCol.a = 0;
		TweenColor.Begin (label.gameObject, 2, nCol);
	}
}
