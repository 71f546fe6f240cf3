/*
 * Runs one marching squad that leaves a dome, walks toward a target and fights other squads it
 * touches. Unit count, owner and type live in a SquadData that is shared with the floating number
 * tooltip. SetData fills that data from the parent dome, MoveTo spawns pooled unit objects and
 * sets the heading, and Update moves the squad every frame while a 0.2-second tick releases units
 * and destroys the squad once its units are gone. Every loss of units goes through UpdateUnits,
 * which kills surplus unit objects until the list matches Units. Static counters track live squads
 * per side.
 */
using UnityEngine;
using System.Collections;

public class SquadBS : MonoBehaviour {

	private SquadData _dataobj = new SquadData();

	public int ID = 0;
	/// <summary>
	/// Shared by all squads; each Start increments it, so IDs begin at 1 in the order the squads
	/// start.
	/// </summary>
	private static int _id_counter = 0;

	private Vector3 _distance_direction;

	private ArrayList _unit_list = new ArrayList();
	private ArrayList _first_unit_list = new ArrayList();

	private Camera ui_camera;
	private Camera main_camera;

	public GameObject death_prefab;
	public ParticleSystem particle_prefab;

	private float _speed = 10;

	public Object tfPrefub = null;
	public Object collision_destroy = null;
	public GameObject battleSmokePrefab;

	public bool collide_with_squad = false;

	private ArrayList _stun_list = new ArrayList();

	public float defaultSpeed = 10;
	private bool _moveable = true;
	private float rotate_angle = 0f;
	public bool teleportable = true;

	public bool enabled = true;
	private float _life_time = -1;

	public bool isAlive = true;

	private GameObject _current_destroy_obj = null;

	private DomeBehaviourScript _parent_dome;

	private GameObject _stun_power = null;

    public bool can_kill = true;

	private bool is_attaking = false;

	private Vector3 defScale;

	private bool first = true;

	public static int count_alive = 0;
	public static int count_alive_enemy = 0;
	
	public static int current_player_units = 0;
	public static int current_enemy_units = 0;

	/// <summary>
	/// Stays -1 until CreateUnit sets it to the full unit count; WalkOut then lowers it by 3 per
	/// tick down to 0.
	/// </summary>
	private int _units_not_out = -1;

	private UnitBS first_unit;

	public bool walking_in = false;

	public Object warriorPref;
	public Object archerPref;
	public Object magicianPref;
	public Object airPref;
	public Object shootingPref;
	public Object meleePref;

    /// <summary>
    /// Both names are the same; OnTriggerEnter compares the other object's name with it to
    /// recognise another squad.
    /// </summary>
    public static readonly string COLLIDER_NAME = "SquadPref(Clone)";
    public static readonly string COLLIDER_NAME1 = "SquadPref(Clone)";

	public ArrayList GetUnitList(){
		return _unit_list;
	}

	private SquadTooltippBS _toolTip = null;

	/// <summary>
	/// Created on first use, only while a DomeInfoHolder instance exists. The tooltip is spawned
	/// far off screen at (-10000,-10000), given the shared _dataobj and registered for positioning;
	/// with no holder it stays null.
	/// </summary>
	private SquadTooltippBS toolTip{

		get{
			if(_toolTip == null && DomeInfoHolder.GetInstance() != null){
				Vector3 posit = new Vector3(-10000,-10000,0) ;
				GameObject tmpGMO = Instantiate(tfPrefub, posit , transform.rotation) as GameObject;
				if(tmpGMO != null){
					tmpGMO.SendMessage("SetData",_dataobj);
					_toolTip = tmpGMO.GetComponent<SquadTooltippBS>();
				}
				DomeInfoHolder.GetInstance().NumberConnect(toolTip);
			}
			return _toolTip;
		}
	}

	void Start () {
		defScale = gameObject.transform.localScale;
		is_attaking = false;
		isAlive = true;
		_id_counter ++;
		ID = _id_counter;

		foreach(Camera c in Camera.allCameras){
			if(c.gameObject.name == "UICamera"){
				ui_camera = c;
			}
			if(c.gameObject.name == "MainCamera"){
				main_camera = c;
			}
		}
		// Example: AIR gets 12, so 12 * 0.4 = 4.8, and NEED_FOR_SPEED doubles that to 9.6. The
		// default of 10 becomes 4, or 16 in CHESS mode.
		if(Type == SquadData.SquadType.AIR){
			defaultSpeed = 12;
		}

		defaultSpeed = defaultSpeed * .4f;
		
		if(UserDataStorage.mode == Level.LevelMode.NEED_FOR_SPEED){
			defaultSpeed *= 2;
		}

		if(UserDataStorage.mode == Level.LevelMode.CHESS){
			defaultSpeed *=4;
		}
		_time_out = 0;
	}

	public SquadData.OwnerType Owner{
		get {
			return _dataobj.Owner;
		}
		set{
			_dataobj.Owner = value;
		}
	}

	public SquadData.SquadType Type{
		get{
			return _dataobj.Type;
		}
		set{
			_dataobj.Type = value;
		}
	}

	public float BonusAginstType(SquadData.SquadType data_){
		return _dataobj.BonusAginstType(data_);
	}

    void OnTriggerEnter(Collider c)
    {
		// A Destoyers object wipes out the whole squad. Any neutral dome other than the one the
		// squad came from stops it in place.
		if(c.gameObject.name == "Terrain") return;
		if(Util.IsParent(c.gameObject.transform,"Destoyers")){
			KillAll();
			ChessModeTimer.SwitchTurn();
		}
		if (c.gameObject.name == "NeutralDomePref" && c.gameObject != _parent_dome.gameObject) _moveable = false;
        if (c.gameObject.name == COLLIDER_NAME)
        {
			if(Owner == SquadData.OwnerType.PLAYER){
				HandHelper.RightTurn();
			}
            SquadBS target_squad = c.gameObject.GetComponent<SquadBS>();

            SquadData.OwnerType target_owner = target_squad.Owner;
			float target_units = target_squad.Units;

			// Both squads get this callback for one contact. The first call leaves one side at
			// zero, so this check makes the second call return and the fight is settled only once.
			if(Units == 0 || target_squad.Units == 0){
				return;
			}

			if(target_owner == Owner) return; 
            collide_with_squad = true;

			// Smoke and the 1.5-second pause for both squads happen only above 20 FPS, or when FPS
			// is unknown (-1).
			if(FPSCounter.GetFPS() > 20 || FPSCounter.GetFPS() == -1){
				Vector3 posForSmoke = (transform.position + target_squad.transform.position)/2;
				smoke = Instantiate(battleSmokePrefab,posForSmoke+new Vector3(0,5,0),transform.rotation) as GameObject;
				StartCoroutine ("DestroySmoke",2.2f);
				WaitSomeTime();
				target_squad.WaitSomeTime();
			}

			float bonusAttack = SkillLevel.ActiveSkill(SkillLevel.Type.BOOST_UNIT, Owner) ? SkillLevel.GetSkill(SkillLevel.Type.BOOST_UNIT, Owner).factor : 1f;
			float bonusDefend = SkillLevel.ActiveSkill(SkillLevel.Type.BOOST_UNIT,target_squad.Owner) ? SkillLevel.GetSkill(SkillLevel.Type.BOOST_UNIT,target_squad.Owner).factor : 1f;
			
			float d_attack_bonus = _dataobj.BonusAginstType(target_squad.Type) * bonusAttack;
			float t_attack_bonus = target_squad.BonusAginstType(_dataobj.Type) * bonusDefend;
			
			// The margin is computed before the talent bonus below is added. That bonus only
			// changes the divisor for survivors. Example: 10 units vs 6, both factors 1, gives
			// differ 4. If this is a player squad and the bonus adds 1, the divisor is 2 and Units
			// becomes floor(4/2) = 2.
			float differ = Units * d_attack_bonus - target_units * t_attack_bonus;
			
			if(Owner == SquadData.OwnerType.PLAYER){
				d_attack_bonus += GetBonusAgainst(this,target_squad);
			}else{
				t_attack_bonus += GetBonusAgainst(target_squad,this);
			}
			
			// A tie (differ 0) takes the else branch and leaves both sides at 0.
			if(differ > 0){
				
				Units = Mathf.Floor(differ / d_attack_bonus);
				target_squad.Units = 0;
			}else{
				
				target_squad.Units = Mathf.Floor(-differ / t_attack_bonus);
				Units = 0;
			}

			ShowAttackAnimation(Units == 0);
			target_squad.ShowAttackAnimation(target_squad.Units == 0);
			
			target_squad.UpdateUnits();
			UpdateUnits();
			ChessModeTimer.SwitchTurn();
        }
    }

	public void KillAll(){
		HideTFObject();
		_moveable = false;
		_current_destroy_obj = this.gameObject;
		Units = 0;
		UpdateUnits();
	}

	GameObject smoke;

	IEnumerator DestroySmoke(float time){
		GameObject _smoke = smoke;
		yield return new WaitForSeconds(time);
		Destroy(_smoke);
	}

	public bool IsThisDomeParent(DomeBehaviourScript data_){
		return data_ == _parent_dome;
	}

	/// <summary>
	/// The factor is 1 plus the lab bonus stored for this squad's type.
	/// </summary>
	public float talantAttackBonus{
		get{
			float result = 1f;

			string KEY = string.Empty;
			string KEY1 = string.Empty;

			switch(Type){
			case SquadData.SquadType.MELEE:
				KEY = "attMele";
				break;
			case SquadData.SquadType.AIR:
				KEY = "attAir";
				break;
			case SquadData.SquadType.SHOOTING:
				KEY = "attSho";
				break;
			}
			result += UserDataStorage.GetLabItemBonus(KEY);

			return result;
		}
	}

	public float talantAttackWithCritBonus{
		get{
			float result = talantAttackBonus;
			string KEY = string.Empty;
			string KEY1 = string.Empty;
			
			switch(Type){
			case SquadData.SquadType.MELEE:
				KEY1 = "critMele";
				break;
			case SquadData.SquadType.AIR:
				KEY1 = "critAir";
				break;
			case SquadData.SquadType.SHOOTING:
				KEY1 = "critSho";
				break;
			}
			float critChance = UserDataStorage.GetLabItemBonus(KEY1);
			// A crit multiplies the factor by 4, so 1.2 becomes 4.8, and spawns the crit effect
			// over the squad.
			if(Util.GetChance(critChance)){
				result *= 4;
				Debug.LogWarning("Crit! " + result );
				ShowCritEffect();
			}
			
			return result;
		}
	}

	/// <summary>
	/// The talent and crit factor always comes from this squad's type, whichever squad is passed as
	/// player.
	/// </summary>
	float GetBonusAgainst(SquadBS player, SquadBS enemy){
		return player.BonusAginstType(enemy.Type) * talantAttackWithCritBonus ;
	}

	private static GameObject _crit_attack_pref = null;

	/// <summary>
	/// Loaded once and shared by every squad.
	/// </summary>
	private static GameObject crit_attack_pref{
		get{
			if(_crit_attack_pref == null){
				_crit_attack_pref = Resources.Load("Effects/CritHit") as GameObject;
			}
			return _crit_attack_pref;
		}
	}

	void ShowCritEffect(){

		// The effect is turned 180 degrees and gets this squad's layer, on itself and its direct
		// children only. It is placed under the squad's parent, 2.2 units above the squad.
		GameObject tmp = Instantiate(crit_attack_pref, transform.position, transform.rotation) as GameObject;
		tmp.transform.Rotate(new Vector3(0,180,0));
		tmp.layer = gameObject.layer;
		for(int i = 0 ;i<tmp.transform.childCount;i++){
			tmp.transform.GetChild(i).gameObject.layer = gameObject.layer;
		}
		tmp.name = "crit_attack";
		tmp.transform.parent = transform.parent;
		tmp.transform.localPosition = transform.localPosition + new Vector3(0,2.2f,0);
	}

	void OnCollisionEnter(Collision c) {
		// Physical collisions go through the same combat and obstacle handling as triggers.
		OnTriggerEnter(c.gameObject.collider);
	}

	public float Units{
		get{
			return _dataobj.Units;
		}
		set{
			_dataobj.Units = value;
		}
	}

	public void ApplyBullet(BulletData data_){
		Units -= data_.UnitsDamage;
		if(Owner == SquadData.OwnerType.ENEMY){
			UserDataStorage.AddAchiveState("gunKill",(int)data_.UnitsDamage);
		}
		ArrayList list = data_.Stun;
		
		// Stun entries are appended in reverse order of the bullet's list.
		int i = list.Count;
		while(--i > -1){
			_stun_list.Add(list[i]);
		}

		UpdateUnits();
	}

	public void ApplySpecPlace(SpecPlaceData data_){

		Units -= data_.UnitsDamage;

		ArrayList list = data_.Stun;

		int i = list.Count;
		while(--i > -1){
			_stun_list.Add(list[i]);
		}
		
		UpdateUnits();
	}

	private float _time_out = 0;

	void Update () {
		// While the level is not won, each frame cancels any pending victory animation. Once it is
		// won, the animation is started a single time and the frame ends.
		if(first){
			if(CurrentLevelData.current != null && CurrentLevelData.current.victory){
				first = false;
				StartCoroutine("ShowVictoryAnimation",0.1f);
				return;
			}else{
				StopCoroutine("ShowVictoryAnimation");
			}
		}

		// Pause only stops the squad after the tutorial is complete.
		if(PauseBS.Pause && TutorialScript.Complete) return;

		if(Owner == SquadData.OwnerType.PLAYER){
			if(SkillLevel.ActiveSkill(SkillLevel.Type.BOOST_UNIT,SquadData.OwnerType.PLAYER)){
				AddPowerBoostSkill();
			}
			else{
				gameObject.transform.localScale = defScale;
			}
		}

		// Recomputed every frame, so lab bonuses and mode changes apply at once.
		_speed = defaultSpeed + GetBonusSpeed();

		if(_moveable && Units != 0){
			Move();
		}

		// Movement above runs every frame. Releasing units and the destroy check below run at most
		// every 0.2 seconds.
		if((Time.time - _time_out)<0.2f){
			return;
		}

		_time_out = Time.time;

		if(_moveable && _units_not_out != 0){
			WalkOut();
		}

		if( (_life_time != -1 && _life_time < Time.time) || Units <= 0){
			DestroyGMO(gameObject);
		}
	}

	void AddPowerBoostSkill(){

		gameObject.transform.localScale = new Vector3(defScale.x*1.5f,defScale.y*1.5f,defScale.z*1.5f);
	}

	float GetBonusSpeed(){

		// Only player squads get a bonus: the lab fraction times defaultSpeed. For example 0.25 *
		// 4 = 1, which gives a speed of 5.
		if(Owner == SquadData.OwnerType.PLAYER){
			
			switch(Type){
			case SquadData.SquadType.AIR:
				return UserDataStorage.GetLabItemBonus("spAir") * defaultSpeed;
			case SquadData.SquadType.SHOOTING:
				return UserDataStorage.GetLabItemBonus("spSho") * defaultSpeed;
			case SquadData.SquadType.MELEE:
				return UserDataStorage.GetLabItemBonus("spMele") * defaultSpeed;
			}
		}
		return 0;
	}

	public void MoveTo(Vector3 _direction){	
		// Units are created at the starting position before the squad steps forward.
		CreateUnit(Units,_direction);
		// y is cleared after normalising, so a target at another height gives a horizontal step
		// shorter than _speed.
		_distance_direction = Vector3.Normalize(_direction - transform.position);
		_distance_direction.y = 0;
		rotate_angle = Util.RotateObjectByDirection(transform,_direction,-90,0);
		foreach(GameObject un in _unit_list)
            Util.RotateObjectByDirection(un.transform, _direction, (180 + (10 - rotate_angle)),0);
		transform.localEulerAngles = new Vector3(0, rotate_angle, 0);
		// Steps 5 units ahead so the squad starts outside its own dome.
		gameObject.transform.position += _distance_direction * 5;
	}

	public void WalkInDome(DomeBehaviourScript data_){

		HideTFObject();

		_moveable = false;
		walking_in = true;
		foreach(GameObject _unit in _unit_list){
			_unit.SetActiveRecursively(true);
			// A null dome means the units walk into a teleport at the squad's position instead.
			if(data_ != null)
				_unit.SendMessage("WalkInDome",data_.transform);
			else
				_unit.SendMessage("WalkInTeleport",transform);
		}
		if(data_!= null){
			// The squad expires after 3 seconds, and its transform is dropped 50 units so it stops
			// touching anything.
			_life_time = Time.time + 3;
			gameObject.collider.transform.position += new Vector3(0,-50,0);
		}
	}

	public void WalkOut(GameObject _gmo = null){

		if (_units_not_out == 0) return;

		if(_parent_dome == null){
			return;
		}

		// Three more units are released each tick. Example: Units 30 with 20 unit objects gives 27
		// after the first call, so indices 0 to 2 are active and the rest stay hidden.
		_units_not_out -= 3;

		if (_units_not_out < 0) _units_not_out = 0;

		for (int i = 0; i < _unit_list.Count; i++) {
			
			GameObject _unit = _unit_list[i] as GameObject;
			if(i < (Units - _units_not_out)){
				if(_unit.active) continue;
				_unit.SetActiveRecursively(true);
				_unit.SendMessage("StartRunAnimation");
			}else{
				_unit.SetActiveRecursively(false);
			}
		}
	}

	public void UnitInPlace(){
		_parent_dome.UnitInDome();
		units_out++;
		// Each arriving unit is counted. When the count reaches Units, the squad is emptied and
		// destroyed.
		if(units_out == Units) {
			Units = 0;
			DestroyGMO(gameObject);
		}
	}
	private int units_out = 0;

	IEnumerator AutoDestroy() {
		
		yield return new WaitForSeconds(4);
		Units = 0;
		DestroyGMO(gameObject);
	}

	private void Move(){
		transform.position += _distance_direction * Time.deltaTime * _speed;	

		if(toolTip != null){
			// The number floats 8 above the leading unit (4 more for AIR) and 3 toward -z, or
			// above the squad when there is no leading unit. Before the tutorial is complete it is
			// destroyed instead.
			Vector3 toolTipPos = first_unit != null ? first_unit.transform.position : transform.position  ;
			toolTipPos.y += 8;
			toolTipPos.z -=3;
			if(Type == SquadData.SquadType.AIR){
				toolTipPos.y += 4;
			}
			if(TutorialScript.Complete && DomeInfoHolder.GetInstance() != null)
				DomeInfoHolder.GetInstance().MoveSquadNumber(toolTip,toolTipPos);
			else
				Destroy(toolTip.gameObject);
		}
	}

	void SetData(DomeBehaviourScript dbs){
		_parent_dome = dbs;
		float units = dbs.Units;
		// Takes a share of the dome's units, rounded to a whole count.
		_dataobj.Units = Mathf.Round(units*ConstantsData.UnitsPart);
		_dataobj.Owner = dbs.Owner;
		_dataobj.Type = dbs.Type;
		if(DomeInfoHolder.GetInstance() != null){
			toolTip._txt.text = string.Empty + Units;
		}	

		if(Owner == SquadData.OwnerType.PLAYER)	{
			count_alive ++;
			current_player_units += (int)Units;
		}
		else if(Owner == SquadData.OwnerType.ENEMY){
			count_alive_enemy++;
			current_enemy_units += (int)Units;
		}

		walking_in = false;
	}

	private IEnumerator TFAutoDestroy() {
		yield return new WaitForSeconds(0.1f);
	}

	void OnDestroy(){
		if(toolTip != null && toolTip.gameObject != null)
			DestroyGMO(toolTip.gameObject);
		// Any non-player squad is removed from the enemy counter here.
		if(Owner==SquadData.OwnerType.PLAYER)	count_alive --;
		else count_alive_enemy--;
	}

	public void ShowAttackBalance(string data_){
		toolTip.gameObject.active = true;
		toolTip._txt.text = data_;
	}

	void CreateUnit (float nmbr, Vector3 _direction){
		_units_not_out = (int)nmbr;

		// At most 20 unit objects, halved when FPS is between 0 and 20, and at least 1. Example:
		// 35 units at 15 FPS give 10 objects. All start inactive until WalkOut shows them.
		float iterator = nmbr > 20 ? 20 : nmbr;

		if(FPSCounter.GetFPS() >= 0 && FPSCounter.GetFPS() <= 20){
			iterator *= 0.5f;
		}
		iterator = (int)iterator;

		iterator = Mathf.Max(iterator, 1);

		int position_iterator = 0;
		while( (iterator = iterator -1) > -1){
			position_iterator++;
			Vector3 needpos = GetNeedPos (position_iterator, (int)nmbr, 2.5f, _direction);
			
			UnitBS unit = null;
			switch(Type){
				case SquadData.SquadType.MELEE: 
					unit = UnitsPool.GetUnit(SquadData.SquadType.MELEE, needpos,transform.rotation,gameObject);
					unit.MeleeSetOwnerView(Owner);
					break;
				case SquadData.SquadType.SHOOTING:
					unit = UnitsPool.GetUnit(SquadData.SquadType.SHOOTING, needpos,transform.rotation,gameObject);
					unit.ShootingSetOwnerView(Owner);
					break;
				case SquadData.SquadType.AIR:
					unit = UnitsPool.GetUnit(SquadData.SquadType.AIR, needpos,transform.rotation,gameObject);
					unit.AirSetOwnerView(Owner);
					unit.transform.localPosition += new Vector3(0,5,0);
					break;
				default: break;
			}
			if(unit != null){
				unit.transform.position = needpos;	

				unit.defaultPosition = unit.transform.localPosition;
				unit.parent_dome = _parent_dome;
				unit.squad = this;
				unit.death_prefab = death_prefab;
				_unit_list.Add(unit.gameObject);
				_first_unit_list.Add(unit.gameObject);
				
				unit.gameObject.SetActiveRecursively(false);
			}
		}
	}

	Vector3 GetNeedPos(int currNum, int totalNum, float distance, Vector3 _direction){
		// The formation leader count depends on totalNum mod 3. A multiple of 3 gives pattern 3,
		// one less than a multiple gives 2, and otherwise 1.
		int rightNum = (totalNum % 3) == 0 ? 3 : ((totalNum + 1) % 3 == 0 ? 2 : 1);

		Vector3 result = new Vector3();
		switch(rightNum){
		// Pattern 1: one leader at the origin, then rows of three behind it along -x. With
		// distance 2.5, currNum 2 is (-2.5,0,-2.5), 3 is (-2.5,0,0) and 4 is (-2.5,0,2.5).
		case 1:
			if(currNum==1) {
				result = new Vector3();break;}
				int src = (currNum % 3 == 0 ? 2 : ((currNum + 1) % 3 == 0 ? 1 : 3));
				float dist = distance * (src == 2 ? (currNum)/3 : (src == 1 ? (currNum + 1)/3 : (currNum - 1) / 3));
				float minusDistZ = distance * (src == 2 ? 0 : (src == 1 ? -1 : 1));
				result = new Vector3(-dist, 0, minusDistZ);
				break;
		// Pattern 2: two leaders at z = -distance/2 and +distance/2, then rows of three further
		// back.
		case 2: 
			switch(currNum)	{
			case 1:	
				result = new Vector3(0,0,-distance/2);
				break;
			case 2:	
				result = new Vector3(0,0,distance/2);
				break;
			default: 
				int src1 = (currNum % 3) == 0 ? 1 : ((currNum - 1) % 3) == 0 ? 2 : 3;
				float dist1 = distance * (src1 == 2 ? (currNum - 1)/3 : (src1 == 1 ? currNum/3 : (currNum - 2)/3));
				float minusDistZ1 = distance * (src1 == 2 ? 0 : (src1 == 1 ? -1 : 1));
				result = new Vector3(-dist1, 0, minusDistZ1);	
				break;
			}
			break;
		// Pattern 3: a leader, then a pair one row back, then triples. currNum 4, 5 and 6 land at
		// x = -2*distance with z = -distance, 0 and +distance.
		case 3:
			switch(currNum)	{
			case 1	:
				result = new Vector3();
				break;
			case 2	:
				result = new Vector3(-distance,0,-distance/2);
				break;
			case 3	:
				result = new Vector3(-distance,0,distance/2);
				break;
			default:
				int src2 = (currNum % 3) == 0 ? 3 : ((currNum + 1) % 3) == 0 ? 2 : 1;
				float dist2 = distance * (1 + (src2 == 2 ? (currNum - 2)/3 : (src2 == 1 ? (currNum - 1)/3 : (currNum - 3)/3)));
				float minusDistZ2 = distance * (src2 == 2 ? 0 : (src2 == 1 ? -1 : 1));
				result = new Vector3(-dist2, 0, minusDistZ2);
				break;
			}		
			break;
		}
		// The offset is added in world axes to the squad's current position.
		return transform.position + result;
	}

	private float VectorMultiply(Vector3 a, Vector3 b){ return a.x * b.x + a.y * b.y + a.z * b.z;} 

	public void ShowAttackAnimation(bool destroy_){
		if(Owner == SquadData.OwnerType.PLAYER){
			SoundManager.Play(SoundManager.FIGHT, 100, false,.2f,null);
		}
		// While this is set, UpdateUnits skips the tooltip refresh; ShowRunAnimation does it after
		// the hit animation ends.
		is_attaking = true;
		for(int i = 0; i < _unit_list.Count;i++){
			GameObject unit = _unit_list[i] as GameObject;
		
			if(unit != null){
				unit.SendMessage("StartHitAnimation");
			}
		}
		
		StartCoroutine("ShowRunAnimation", 0.8f);
	}

	IEnumerator ShowVictoryAnimation(float time){
		yield return new WaitForSeconds(time);
		for(int i = 0; i < _unit_list.Count;i++){
			GameObject unit = _unit_list[i] as GameObject;
			
			if(unit != null){
				UnitBS ubs = unit.GetComponent<UnitBS>();
				if(ubs !=null && unit.active){
					unit.SendMessage("StartVictoryAnimation");
				}
			}
		}
	}

	public void KillUnits(){
		KillAll();
	}


	IEnumerator ShowRunAnimation(float time){
		yield return new WaitForSeconds(time);
		is_attaking = false;
		if(toolTip != null) toolTip.UpdateData();
		// After the delay, units still in the list return to running.
		for(int i = _unit_list.Count;--i>-1;){
			GameObject unit = _unit_list[i] as GameObject;
			UnitBS ubs = unit.GetComponent<UnitBS>();
			if(ubs != null && unit != null){
				unit.SendMessage("StartRunAnimation");
			}
		}
	}



	public void UpdateUnits(){

		// Nothing happens unless there are more unit objects than Units. When the count is capped
		// at 20, objects are only removed once Units drops below that.
		if (_unit_list.Count - Units <= 0) return;

		ArrayList new_list = new ArrayList();
		// The front of the list dies first. Example: 20 objects with Units 14 kills indices 0 to
		// 5.
		int iter = (int)(_unit_list.Count - Units);

		for(int i = 0; i < _unit_list.Count;i++){
			GameObject unit = _unit_list[i] as GameObject;
			if(i < iter){

				unit.GetComponent<UnitBS>().Kill();
			}else{
				new_list.Add(unit);
			}
		}
		_unit_list = new_list;

		if(toolTip != null  && !is_attaking)toolTip.UpdateData();

		// With no objects left, the squad is marked dead, hidden and dropped out of collisions,
		// then destroyed after 1 second.
		if(_unit_list.Count == 0){
			_current_destroy_obj = gameObject;
			_moveable = false;
			isAlive = false;
			HideTFObject();
			gameObject.collider.transform.position += new Vector3(0,-50,0);
			Units = 0;
			StartCoroutine("DestroyGameObject");
		}else{
			// The new front unit becomes the anchor for the tooltip.
			first_unit = (_unit_list[0] as GameObject).GetComponent<UnitBS>();
		}
	}

	public void WaitSomeTime(){
		// A squad that is already immobile is left alone, so this timer never restarts a squad
		// stopped for another reason.
		if (!_moveable) return;
		_moveable = false;
		StartCoroutine ("Wait");
	}

	IEnumerator Wait() {
		yield return new WaitForSeconds (1.5f);
		_moveable = true;
	}

	public void HideTFObject(){
		if(toolTip != null){
			// The tooltip is moved far away rather than destroyed.
			toolTip.transform.position += new Vector3(0,200000,0);
		}
	}

	void DestroyGMO(GameObject gmo){
		Destroy(gmo);
	}


	IEnumerator DestroyGameObject() {
		yield return new WaitForSeconds(1);

		Destroy(gameObject);
	}

	public void SetMoveAble(bool mov){
		_moveable = mov;
	}
}
