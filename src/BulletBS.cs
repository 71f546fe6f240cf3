/*
 * Flies a projectile with a separate visual model and, on impact, turns it into a growing splash
 * that applies its BulletData to squads. SetData picks the model and splash effect by bullet type,
 * and MoveTo sets a ballistic velocity. OnTriggerEnter applies the bullet to squads and starts the
 * splash. Update keeps the model on the bullet and grows the sphere collider until the splash size
 * or the lifetime is reached.
 */
using UnityEngine;

public class BulletBS : MonoBehaviour 
{
	private Vector3 _distance_direction;
	public float _life_timer = 10;
	private bool _splash;
	
	private GameObject _gmo;
	private GameObject _rotation_target;
	public Object arch;
	public Object arch_eff;
	
	public Object warr;
	public Object warr_eff;
	
	public Object magc;
	public Object magc_eff;

	public Object garbage;
	public Object garbage_eff;

	public Object cactus;
	public Object cactus_eff;

	public Object hydrant;
	public Object hydrant_eff;

	
	private Object _splash_eff;
	
	// bullet data
	private BulletData _dataobj = new BulletData();
	
	void Start()
	{
		// The inspector value is a duration that becomes an absolute deadline; for example, 10 at
		// time 42 gives 52.
		_life_timer = Time.time + _life_timer;
	}
		
	void SetData(BulletData.BulletType data_)
	
	{
		_dataobj.Type = data_;
		_gmo = null;
		// Types share models in pairs: FROZEN and HYDRANT, SNIPER and CACTUS, SPLASH and GARBAGE.
		// Any other type leaves _gmo null and no splash effect.
		switch(data_)
		{
			case BulletData.BulletType.FROZEN:
			case BulletData.BulletType.HYDRANT:
				_gmo = Instantiate(hydrant, gameObject.transform.position, transform.rotation) as GameObject;
				_rotation_target = _gmo;
				_splash_eff = hydrant_eff;
				break;
			case BulletData.BulletType.SNIPER:
			case BulletData.BulletType.CACTUS:
				_gmo = Instantiate(cactus, gameObject.transform.position, transform.rotation) as GameObject;
				_rotation_target = _gmo;
				_splash_eff = cactus_eff;
				break;
			case BulletData.BulletType.SPLASH:
			case BulletData.BulletType.GARBAGE:
				_gmo = Instantiate(garbage, gameObject.transform.position, transform.rotation) as GameObject;
				_rotation_target = _gmo;
				_splash_eff = garbage_eff;
				break;
		}
	}
	
	void OnTriggerEnter(Collider myCollision)
	{
		// Every squad the growing splash sphere touches gets the bullet applied, so one bullet can
		// hit several squads; only the first contact starts the splash.
		if(myCollision.gameObject.name == SquadBS.COLLIDER_NAME) {
			// Bullet apply
			SquadBS squad = myCollision.gameObject.GetComponent<SquadBS>();
			if(squad != null)
			{
				squad.ApplyBullet(_dataobj);
			}
			
			if(!_splash)
			{
				Splash();
			}
		}
		if(myCollision.gameObject.name == "Plane" && !_splash){
			Splash();
		}
		
		// A wall removes the bullet at once, with no splash.
		if(myCollision.gameObject.name == "Wall"){
			Destroyer();
		}
		
	}
	
	void Update()
	{
		// The deadline uses Time.time, which keeps running during pause, so a bullet can expire on
		// the first unpaused frame.
		if(PauseBS.Pause){
			return;
		}
		if(_life_timer < Time.time)
		{
			Destroyer();
			return;
		}
		if(_gmo != null){
			// The model is a separate object, so it is moved onto the bullet each frame.
			_gmo.transform.position = transform.position;
		}

		if (_splash)
		{
			SphereCollider col = gameObject.GetComponent<SphereCollider>();	
			// The radius grows by one unit per second of frame time.
			col.radius = col.radius + Time.deltaTime;
			
			// Splash ends at 1.5 × (1 + radius/100); DamageRadius 50 gives 2.25.
			if(col.radius >= 1.5 * (1 + _dataobj.DamageRadius/100)){
				Destroyer();
			}
		}
	}
	
	void Destroyer()
	{
		Destroy(_gmo);
		Destroy(gameObject);
		Destroy(this);
	}
	
	void Splash()
	{
		Destroy(_gmo);
		// Stopping gravity and velocity keeps the splash where it landed.
		gameObject.rigidbody.useGravity = false;
		transform.rigidbody.velocity = new Vector3(0,0,0);
		_splash = true;

		Instantiate(_splash_eff, transform.position, transform.rotation);
	}
	
	public BulletData DataObj
	{
		get {return _dataobj;}
	}
	
	// move to
	void MoveTo(Vector3 finishPos)
	{
		if(gameObject.rigidbody == null)
		{
			gameObject.AddComponent("Rigidbody");
		}
		gameObject.rigidbody.useGravity = true;
		
		Vector3 pos = transform.position;
		
		// Reaches finishPos after t = 0.6 s: the horizontal parts cover the distance in t, and the
		// vertical part adds g*t/2 to cancel the drop g*t²/2. A level target 6 units away gives 10
		// horizontally and 2.934 upward.
		float g = 9.78f;
		float t = 0.6f;
		if(_dataobj.Type != BulletData.BulletType.GARBAGE) {
			transform.rigidbody.velocity = new Vector3((finishPos.x - pos.x)/t, (finishPos.y - pos.y)/t + g*t/2, (finishPos.z - pos.z)/t);
		} else {
			// GARBAGE instead covers only a tenth of the distance per t horizontally, with a fixed
			// upward speed of 2.
			transform.rigidbody.velocity = new Vector3((finishPos.x - pos.x)*0.1f/t, 2, (finishPos.z - pos.z)*0.1f/t);
		}

		if(_rotation_target != null){
			// Turns the model toward the target when one exists.
			Util.RotateObjectByDirection(_rotation_target.transform,finishPos, 90,0);
		}
	}

}
