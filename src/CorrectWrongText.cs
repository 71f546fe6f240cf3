/*
 * Shows a localized correct or wrong verdict on this object's label, coloured by the result, and
 * hides it again after a delay through a coroutine. The static methods route to the instance that
 * last ran Start, so one must have started before they are called.
 */
using UnityEngine;
using System.Collections;

public class CorrectWrongText : MonoBehaviour
{
	private UILabel		label;
	private static CorrectWrongText _instance;

	public Color wrong_color = Color.red;
	public Color correct_color = Color.green;
	
	void Start()
	{
		label = gameObject.GetComponent<UILabel>();
		label.alpha = 0.0f;
		
		_instance = this;
	}
	
	private void Show(bool correct)
	{
		label.color = correct? correct_color: wrong_color;
		label.text = correct? Localization.instance.Get("#correct"): Localization.instance.Get("#wrong");
	}
	
	private void _Hide()
	{
		label.alpha = 0.0f;
	}
	
	public static void Hide()
	{
		_instance._Hide();
	}
	
	public static void ShowCorrect(bool correct)
	{		
		_instance.Show(correct);
		// The coroutine is started by name with 2 as its time; calling again starts another timer
		// without stopping the earlier one.
		_instance.StartCoroutine("TweenColors", 2);
	}
	
	IEnumerator TweenColors(float time)
	{
		yield return new WaitForSeconds(time);
		_instance._Hide();
	}
}
