/*
 * Cooldown indicator that is hidden at start. Setting Value also writes it to the UIFilledSprite
 * fill amount.
 */
using UnityEngine;

public class CoolDownScript : MonoBehaviour {
	float _value = 0;
	// Use this for initialization
	void Start () {
		gameObject.active = false;
	}

	public void Hide()
	{
		gameObject.active = false;
	}
	public void Show()
	{
		Debug.Log("SJHOW");
		gameObject.active = true;
	}

	public float Value
	{
		get{return _value;}
		set{
			_value = value;
			gameObject.GetComponent<UIFilledSprite>().fillAmount = _value;
		}
	}
}
