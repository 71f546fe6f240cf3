/*
 * Shows the average frame rate over each updateInterval window in its UILabel, sampling timeScale
 * / deltaTime every frame and resetting after each display. GetFPS returns -1 before any instance
 * has started; otherwise it returns the running average of the current window.
 */
using UnityEngine;

public class FPSCounter : MonoBehaviour {
	public float updateInterval = 0.5F;
	
	private float accum = 0;
	private float frames = 0;
	private float timeleft;
	private UILabel txt;
	
	private static FPSCounter _instance;
	
	// Use this for initialization
	void Start () {
		_instance = this;
		txt = GetComponent<UILabel>();
		timeleft = updateInterval;
	}
	
	// Update is called once per frame
	void Update () {
		timeleft -= Time.deltaTime;
		accum += Time.timeScale/Time.deltaTime;
		++frames;
		
		if( timeleft <= 0.0 ) 
		{
			txt.text = (accum/frames).ToString("f2");
			timeleft = updateInterval;
			accum = 0.0F;
			frames = 0;
		}

	}

	public static float GetFPS()
	{
		return _instance == null ? -1 : _instance._GetFPS ();
	}

	public float _GetFPS()
	{
		return accum/frames;
	}
}
