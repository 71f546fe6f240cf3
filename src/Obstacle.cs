/*
 * Hides or shows the object by switching its sprite and collider together; PlayerController reads
 * the sprite's state.
 */
using UnityEngine;

public class Obstacle : MonoBehaviour 
{	
	// Use this for initialization
	void Start () 
	{	
	}
	
	private void Enable(bool _enable)
	{
		GetComponent<UISprite>().enabled = _enable;
		GetComponent<BoxCollider>().enabled = _enable;
    }
	
	public void Remove()
	{
		Enable(false);
	}
	
	public void Show()
	{
		Enable(true);
	}
}
