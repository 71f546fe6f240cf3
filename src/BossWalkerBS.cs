/*
 * Walks a boss toward a target with a NavMeshAgent and pauses it while the tutorial is shown and
 * for one second after each hit. Colliding squads deal damage through Killer, which subtracts the
 * squad's unit count and updates the health bar. In kill-the-boss mode the final hit also ends the
 * level. Death hides the bar, swaps every material, lifts the boss with a tween, and OnComplete
 * destroys it.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class BossWalkerBS : MonoBehaviour {
	private bool dead;
	
	public Transform _target;
	public NavMeshAgent _nma;
	public bool _is_walking = true;
	public Animation _animation;
	public HealthPositionScript health_bar;
	public int health;
	
	public int max_health = 100;
	public int max_health_in_mode = 100;

	bool first_after_tutor = true;
	
	public string hit_animation_name = "Hit_Hit";
	
	// Use this for initialization
	void Start () {
		StartWalkAnimation();

		if(UserDataStorage.mode == Level.LevelMode.KILL_THE_BOSS){
			max_health = max_health_in_mode;
			health = max_health_in_mode;
		}

		health = max_health;
		health_bar.max_health = max_health;
		health_bar.UpdateMaxHealth(health);
		Util.ActivateObject(health_bar.gameObject);
	}
	
	// Update is called once per frame
	void Update () {
		if(dead){
			Util.DeactivateObject(gameObject);
			return;
		}
		
		// Walking is off while the tutorial shows. On the first frame without it, walking turns
		// back on and ResumeWalking starts; that coroutine only replays the walk animation if
		// walking was turned off again within that second.
		if(TutorialScript.IsShown()){
			// stop walking while tutor is shown
			_is_walking = false;
			first_after_tutor = true;
		} else {
			if(first_after_tutor){
				StartCoroutine("ResumeWalking");
				first_after_tutor = false;
				_is_walking = true;
			}
		}
		
		if(UserDataStorage.mode == Level.LevelMode.KILL_THE_BOSS){
			// Reapplies the mode's health every frame while max_health is still lower, which
			// covers the mode being set after Start ran.
			if(max_health<max_health_in_mode){
				health = max_health_in_mode;
				health_bar.max_health = max_health = max_health_in_mode;
				health_bar.UpdateMaxHealth(health);
			}
		}
		
		if (_is_walking){
			// Setting the destination every frame lets the boss follow a moving target.
			_nma.SetDestination(_target.position);
		} else {
			_nma.Stop();
		}
			
	}
	
	public void SetTarget(Transform data_)
	{
		_target = data_;
	}

	public void StartFightAnimation()
	{
		SoundManager.Play(SoundManager.BOSS_ATTACK, 100, false, 0.5f );
		_animation.CrossFade(hit_animation_name);
	}
	
	public void StartWalkAnimation()
	{
		_animation.CrossFade("Walk");
	}

	public void Killer(SquadBS squad)
	{
		// While not walking (hit recovery, tutorial or dying), squads deal no damage and add
		// nothing to the kill count.
		if(!_is_walking) { return; }
		if(squad.Owner == SquadData.OwnerType.ENEMY){
			CurrentLevelData.current.enemy_killed_by_boss += (int)squad.Units;
		}
		// Damage equals the squad's unit count. The clamp keeps health in range; for example, 100
		// health hit by 130 units becomes 0.
		health-=(int)squad.Units;
		health = Mathf.Clamp(health,0,max_health);
		health_bar.UpdateHealth(health);
		if(health == 0) {
			// In kill-the-boss mode the level is won if a player squad lands the final hit and
			// lost otherwise.
			if(UserDataStorage.mode == Level.LevelMode.KILL_THE_BOSS) {
				if(squad.Owner == SquadData.OwnerType.PLAYER){
					CurrentLevelData.HandleGameOver(true);
				} else {
					CurrentLevelData.HandleGameOver(false);
				}
			}
			StartCoroutine("Death");
			_is_walking = false;
			if(squad.Owner == SquadData.OwnerType.PLAYER){
				UserDataStorage.AddAchiveState("bossKill", 1);
			}
		} else {
			StartFightAnimation();
			_is_walking = false;
			// ResumeWalking turns walking back on after one second, so the boss stands still
			// meanwhile.
			StartCoroutine("ResumeWalking");
		}
	}
	
	IEnumerator ResumeWalking()
	{
		yield return new WaitForSeconds(1f);
		if(!_is_walking)
		{
			_is_walking = true;
			StartWalkAnimation();
		}
	}
	
	IEnumerator Death()
	{
		health_bar.Hide();
		yield return new WaitForSeconds(1f);
		Util.StopAllTargetAnimation(gameObject);
		// The DeathMat resource replaces the material on every renderer in the boss hierarchy.
		Material mat =  Resources.Load("DeathMat", typeof(Material)) as Material;
		DestroyMaterials(transform, mat);
		Vector3 pos = transform.position;
		// Rises 50 units over 5 seconds, then OnComplete flags the boss dead and destroys it.
		HOTween.To(transform, 5f, new TweenParms().Prop("position",pos + new Vector3(0,50f,0)).OnComplete(OnComplete));
	}
	void OnComplete()
	{
		dead = true;
		Util.DeactivateObject(gameObject);
		Destroy(gameObject);
		Destroy(this);
	}
	
	/// <summary>
	/// Recursively tweens the colour of this transform's renderer and every child's over 3 seconds.
	/// </summary>
	void TweenColor(Transform trans, Color color)
	{
		if(trans.renderer != null)
		{
			HOTween.To(trans.renderer.material, 3f, new TweenParms().Prop("color",color));
		}

		foreach(Transform item in trans)
		{
			TweenColor(item,color);
		}
	}
	
	void DestroyMaterials(Transform tr, Material mat)
	{
		if(tr.renderer != null)
		{
			tr.renderer.material =  mat;
		}
		foreach(Transform item in tr)
		{
			DestroyMaterials(item, mat);
		}
	}
	
}
