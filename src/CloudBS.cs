/*
 * Drifts a cloud sprite along local x at a random speed until it passes its death distance or
 * collides.
 */
using UnityEngine;

public class CloudBS : MonoBehaviour 
{
	
	float speed;
	float deathDist = 1800;
	private void Start()
	{
		// Speed falls in [10, 20], and speed % 4 picks the sprite; for example, 13.7 gives 1 and
		// "cloud_2". The z offset of speed*5 places faster clouds further along z.
		speed = (1 + Random.value)*10;
		int type = (int)(speed%4);
		UISprite spr = gameObject.GetComponent<UISprite>();
		switch(type)
		{
		case 0: spr.spriteName = "cloud_1";break;
		case 1: spr.spriteName = "cloud_2";break;
		case 2: spr.spriteName = "cloud_3";break;
		case 3: spr.spriteName = "cloud_4";break;
		}
		transform.localPosition += new Vector3(0,0,speed*5);
		// Scales the cloud to the sprite's outer pixel size.
		transform.localScale = new Vector3(spr.sprite.outer.width, spr.sprite.outer.height,1);
	}
	
	void SetDeathDistance(float data_)
	{
		deathDist = data_;
	}
	
	private void Update()
	{
		transform.localPosition+=new Vector3(Time.deltaTime*speed, 0,0);
		if(transform.localPosition.x >= deathDist)
		{
			Destroy(gameObject);
		}
	}
	void OnCollisionEnter(Collision c)
	{
		Destroy(gameObject);
	}
}
