/*
 * Shakes the camera by jittering its local position around the point saved in StartShake.
 * StartShake also deactivates every DomeInfoBS object and waits three seconds. It then starts the
 * Shake loop and, three seconds later, the next tutorial step. StopShake restores the saved
 * position and stops every coroutine on this object, including the loop.
 */
using UnityEngine;
using System.Collections;
using System;

public class CameraShake : MonoBehaviour 
{
    private Vector3 origPos;
    public float amplitude = 2.3f;
    public float frequency=0.1f;

    void Start()
    {
    }
	
	public void StartShake()
	{
        // StopShake returns the camera to this saved position.
        origPos = this.transform.localPosition;
		
		UnityEngine.Object[] domeInfos = UnityEngine.Object.FindObjectsOfType(typeof(DomeInfoBS));	
		foreach(DomeInfoBS item in domeInfos)
		{
			item.gameObject.SetActiveRecursively(false);
		}
		
        StartCoroutine("StartShakeWithDelay");
    }
	
	IEnumerator StartShakeWithDelay()
	{
		yield return new WaitForSeconds(3.0f);
		StartCoroutine("Shake");	
		// show tutor if ShowNextTutorStep was called before StartCoroutine("Shake")
		StartCoroutine("ShowTutorWithDelay");
	}
	
	IEnumerator ShowTutorWithDelay()
	{
		yield return new WaitForSeconds(3.0f);
		TutorialScript.Complete = false;
		TutorialScript.ShowNextTutorStep();
	}
	
	public void StopShake()
	{
		this.gameObject.transform.localPosition = origPos;
		StopAllCoroutines();
	}
	
	IEnumerator Shake()
	{
		yield return new WaitForSeconds(frequency);
		System.Random rand = new System.Random();
		// Keeps the amplitude from dropping to zero or below.
		amplitude = Mathf.Max(amplitude, 0.00001f);
        System.Random r = new System.Random();
		
		// NextDouble lies in [0,1), so shifts range from 0 up to the amplitude on x and z only,
		// always in the positive direction; with 2.3, up to 2.3 units.
		float xShift = (float)r.NextDouble() * amplitude;
		float zShift = (float)r.NextDouble() * amplitude;
		
        Vector3 camShift = new Vector3(xShift, 0, zShift);
        this.transform.localPosition = origPos + camShift;
		
		// Restarts itself every frequency seconds until StopShake.
		StartCoroutine("Shake");
	}
}
