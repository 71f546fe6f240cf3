/*
 * Runs one capturable tower in the scene, keeping its owner, squad type, unit count and defence in
 * a DomeData object that the Units, Owner, Type and MaxUnits properties read and write. Update
 * keeps calling Init until the cameras and info holder exist; after that it produces units on a
 * timer, handles the player's drag from an owned tower, and turns the cannon. A drag runs through
 * OnMouseUpOutCheck and OnUserMouseDownMove, and releasing it runs OnUserMouseUp, which calls
 * SendSquad. A squad arriving goes through OnTriggerEnter and OnEnemyAttack, then either joins as
 * reinforcement or is resolved by CountAttackResult, which can change the owner through
 * WaitForWalkIn and SetOwnerView. The AddUnit coroutine feeds pending units back in. The static
 * fields (domes, selectedDome, mouse_pressed, _id_counter) are shared by every tower.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class DomeBehaviourScript : MonoBehaviour {

    /// <summary>
    /// Every Init call raises this counter, retries from Update included, so a tower's ID comes
    /// from the Init attempt that reached it last.
    /// </summary>
    static int _id_counter = 0;

	public bool test = false;
    /// <summary>
    /// OnEnemyAttack removes an arriving squad from this list and at once clears the AA mark.
    /// </summary>
    public ArrayList atttackSquads = new ArrayList();
	public int ID = -1;
	/// <summary>
	/// Static, so one press is shared by all towers: a player tower with units sets it on mouse
	/// down, and OnMouseUpOutCheck clears it on release.
	/// </summary>
	public static bool 				mouse_pressed	=	false;
	/// <summary>
	/// SendSquad sets this on the target tower when it shows the AA mark for an incoming enemy
	/// squad.
	/// </summary>
	public SquadBS						SquadAttacking;

    public GameObject _ai_manager;
    public GameObject _attack_manager;

	/// <summary>
	/// Looked up by name on first use; while no such object exists the field stays null and every
	/// access searches again.
	/// </summary>
	public GameObject ai_manager
	{
		get
		{
			if(_ai_manager == null)
				_ai_manager = GameObject.Find("AIManager");
			return _ai_manager;
		}
	}
	
	public GameObject attack_manager
	{
		get
		{
			if(_attack_manager == null)
				_attack_manager = GameObject.Find("DomeAttackManager");
			return _attack_manager;
		}
	}
	
	public float		defaultDefence			=	1.0f;
	public float		defaultProduceOneUnitTime	=	2.0f;
	
	public GameObject	lastUnit;
	
	/// <summary>
	/// Owns the live state. The same instance goes to the info panel through "Connect", so the
	/// panel reads the values this script writes.
	/// </summary>
	DomeData			_dataobj				=	new DomeData();
	
	static List<DomeBehaviourScript> _domes;
	/// <summary>
	/// Built on first access from the direct children of the scene object named "Domes" that carry
	/// this component, then cached. Setting it, for example to null, makes the next read rebuild
	/// it.
	/// </summary>
	public static List<DomeBehaviourScript> domes
	{
		get
		{
			if(_domes == null)
			{
				_domes	=	new List<DomeBehaviourScript>();
				
				GameObject domes_holder	=	GameObject.Find("Domes");
				for(int i=0;i<domes_holder.transform.childCount;++i)
				{
					DomeBehaviourScript dome	=	domes_holder.transform.GetChild(i).gameObject.GetComponent<DomeBehaviourScript>();
					if(dome != null)
						_domes.Add(dome);
				}
			}
			return _domes;
		}
		set
		{
			_domes	=	value;
		}
	}
	
	/// <summary>
	/// Set in Update while this tower is selected, and cleared on release in OnMouseUpOutCheck.
	/// </summary>
	public static DomeBehaviourScript selectedDome;
	
	public float 	defaultUnits;
	public float	defaultMaxUnits;
    public float shotReloadModifier = 1;
	/// <summary>
	/// Starting values picked in Init by level mode before they are written into _dataobj through
	/// the properties.
	/// </summary>
	private float	currentUnits;
	private float	currentMaxUnits;
	
	SquadData.OwnerType	currentOwner;
	public SquadData.SquadType		currentType;
	
	public SquadData.OwnerType 	defaultOwner	=	SquadData.OwnerType.NEUTRAL;
	public SquadData.SquadType		defaultType;
	
	public BulletData.BulletType 	defaultBulletType;
	
	Hashtable				towers;
	bool					_able_to_shot				=	true;
	GameObject				arrow;
	GameObject				wall;
	public GameObject		textHolder;
	DomeInfoBS				tf;
	
	public bool selected;
	
	Camera					ui_camera;
	Camera					main_camera;
	
	float					timer					=	0;
	/// <summary>
	/// After each shot this is replaced by the bullet's ReloadTime, and Update scales it by
	/// shotReloadModifier.
	/// </summary>
	float					_defaultShotReloadTime		=	2.0f;
	/// <summary>
	/// Time.time of the last production tick. It starts at 0, so the first tick after Init comes at
	/// once.
	/// </summary>
	float					_start_timer			=	0;
	float					_start_shot_timer		=	0;
	/// <summary>
	/// SetOwnerView adds the current owner on each call, and the list is scanned to count
	/// recaptures.
	/// </summary>
	ArrayList 				history_owners			=	new ArrayList();

	/// <summary>
	/// Starts at 0, so the first flash run does one toggle and then sets the final material. After
	/// that it is reset to 6, and later runs toggle six times.
	/// </summary>
	int						_change_anim_count;
	
	GameObject				_stun_sphere;
	GameObject				_stun_production;
	
	UnityEngine.Object				_bulletPref;
	
	public object[]			attacksq				=	new object[1];
	/// <summary>
	/// Units waiting to be added to Units by AddUnit. add_units_started is true while an AddUnit
	/// chain is pending, so no second chain is started.
	/// </summary>
	int add_units = 0;
	int sub_units = 0;
	bool add_units_started = false;
	bool sub_units_started = false;
	/// <summary>
	/// Position worked out during the drag (a target tower's arrow or a teleport) and used by
	/// SendSquad on release.
	/// </summary>
	Vector3 last_send_point = new Vector3();
	/// <summary>
	/// Read by WaitForCountResult to pick its delay.
	/// </summary>
	float time_last_send_squad = 0;

	public static 	Vector3 arrow_direction		= new Vector3(0, -10, 0);

	bool onOverArrow = false;
	/// <summary>
	/// Last mouse position seen while dragging. Drag handling and clearing the arrow cursor only
	/// happen when the pointer has moved since this value.
	/// </summary>
	Vector3 prevPos = Vector3.zero;
	/// <summary>
	/// Lets the colonization time bonus be granted only once per tower.
	/// </summary>
	bool first_capture_by_user = true;

	private Material	_current_material;
	public bool			_inited;
	bool				production_halved;
	private GameObject	_cannon;

	/// <summary>
	/// Per-mode starting values. Init copies the group that matches the level mode into the current
	/// values.
	/// </summary>
	public float				attackUnits;
	public float				attackMaxUnits;
	public SquadData.OwnerType	attackOwner;

	public float				defenceUnits;
	public float				defenceMaxUnits;
	public SquadData.OwnerType	defenceOwner;

	public bool					king;
	public float				kingUnits;
	public float				kingMaxUnits;
	public SquadData.OwnerType	kingOwner;

	public float				pazzleUnits;
	public float				pazzleMaxUnits;
	public SquadData.OwnerType	pazzleOwner;



	private bool OnOverArrow
	{
		get { 
			return OnOverArrow;
		}
		// Setting it false while no material flash is running puts the tower body back to its
		// owner material, and clears the arrow cursor if the mouse has moved.
		set {
			onOverArrow = value;
			// clear attack
			if(!value && !_changing)
			{
				if(_towerbody != null && _current_material != null)
				{
					HilightDomeScript.ClearDome(_towerbody, _current_material);
					Vector3 newPos = Input.mousePosition;
					if(prevPos.x != newPos.x || prevPos.y != newPos.y || prevPos.z != newPos.z)
						HilightDomeScript.Clear(_arow_cursor);
				}
			}
		}
	}
	
	// Use this for initialization
	void Start () 
	{
	
	}

    /// <summary>
    /// Every 5 s while the tower is player-owned, it rolls a lab-bonus chance for the tower's type.
    /// On success, and when not paused, it spawns the wave and takes a unit from nearby enemy
    /// squads. It restarts itself by name so the Owner setter can stop the chain with
    /// StopCoroutine("CheckRadioWave"). If the owner is no longer the player when it wakes, the
    /// chain ends.
    /// </summary>
    IEnumerator CheckRadioWave()
    {
        yield return new WaitForSeconds(5.0f); 
        if(Owner == SquadData.OwnerType.PLAYER)
        {
            // Stays empty for a type outside the three cases, and the bonus is then looked up
            // under the empty key.
            string waveSkillKey = string.Empty;
            switch(Type)
            {
                case SquadData.SquadType.MELEE:
                    waveSkillKey = "angMele";
                    break;

                case SquadData.SquadType.AIR:
                    waveSkillKey = "angAir";
                    break;

                case SquadData.SquadType.SHOOTING:
                    waveSkillKey = "angSho";
                    break;
            }

            float waveChance = UserDataStorage.GetLabItemBonus(waveSkillKey); 

            if(Util.GetChance(waveChance) && !PauseBS.Pause)
            {
                createRadioWave();
                KillUnitsInRadius();
            }

            StartCoroutine("CheckRadioWave");

        }
    }

    static GameObject _crit_defence_pref;
    /// <summary>
    /// Loaded from Resources on first use and shared by all towers.
    /// </summary>
    static GameObject crit_defence_pref
    {
        get
        {
            if(_crit_defence_pref == null)
                _crit_defence_pref = (GameObject)Resources.Load("Effects/CritDefence");
            return _crit_defence_pref;
        }
    }

    static GameObject _radio_wave_pref;
    static GameObject radio_wave_pref
    {
        get
        {
            if(_radio_wave_pref == null)
                _radio_wave_pref = (GameObject)Resources.Load("Effects/NuclearWave");
            return _radio_wave_pref;
        }
    }

    /// <summary>
    /// The crit effect is spawned on the tower, turned 180°, and given the tower's layer down to
    /// its direct children so it renders with the tower. It is parented to the tower 2.2 units up.
    /// </summary>
    void ShowCritEffect()
    {
        GameObject obj = (GameObject)Instantiate(crit_defence_pref, transform.position, transform.rotation);

        obj.transform.Rotate(new Vector3(0, 180, 0));
        obj.layer = this.gameObject.layer;
        for(int i=0; i<obj.transform.childCount; ++i)
            obj.transform.GetChild(i).gameObject.layer = this.gameObject.layer;

        obj.name = "crit_defence";
        obj.transform.parent = transform;
        obj.transform.localPosition = new Vector3(0, 2.2f, 0);
    }

    /// <summary>
    /// Searches every SquadBS in the scene. Each enemy squad within 60 units of the tower loses one
    /// unit and refreshes its display.
    /// </summary>
    void KillUnitsInRadius()
    {
        var objs = FindObjectsOfType(typeof(SquadBS)) as SquadBS[];
        foreach(SquadBS squad in objs)
        {
            float dist = Vector3.Distance(transform.position, squad.transform.position);
            if(squad.Owner == SquadData.OwnerType.ENEMY && dist <= 60.0f)
            {
                squad.Units--;
                squad.UpdateUnits();
            }
        }
    }

    /// <summary>
    /// Same setup as the crit effect, but parented to the tower's parent instead of the tower.
    /// </summary>
    void createRadioWave()
    {
        GameObject obj = (GameObject)Instantiate(radio_wave_pref, transform.position, transform.rotation);

        obj.transform.Rotate(new Vector3(0, 180, 0));
        obj.layer = this.gameObject.layer;
        for(int i=0; i<obj.transform.childCount; ++i)
            obj.transform.GetChild(i).gameObject.layer = this.gameObject.layer;

        obj.name = "radio_wave";
        obj.transform.parent = transform.parent;

    }
	
	
	/// <summary>
	/// Retried every frame from Update until _inited stays true. Each call re-applies the starting
	/// values (only the Need for Speed halving is guarded), and it returns early, leaving _inited
	/// false, when the UI camera, main camera or DomeInfoHolder is missing. second only stops the
	/// movie parameters from applying.
	/// </summary>
	public void Init(bool second = false)
	{
        if(UIGameBS.Instance != null)
        {
            UIGameBS.Instance.CameraOn();
        }

		selected	=	false;
		mouse_pressed				=	false;
		
		time_last_send_squad	=	0;	
		
		first_capture_by_user = true;
		
		_id_counter++;
		ID	=	_id_counter;

		mode = UserDataStorage.mode;

        // True while the "31Movie" movie exists and has not been shown. Then MovieDomeParameters,
        // if present, give the starting values and the mode switch is skipped.
        bool firstAttackMovie = (Movie.GetMovie("31Movie") != null && !Movie.GetMovie("31Movie").IsShown);
		
		// Defaults first, so modes without their own values (Need for Speed, Cannon Rush and
		// others) keep them.
		currentOwner	=	defaultOwner;
		currentType		=	defaultType;
		currentUnits	=	defaultUnits;
		currentMaxUnits	=	defaultMaxUnits;

        if(firstAttackMovie)
        {
            var param = gameObject.GetComponent<MovieDomeParameters>();
            if(param != null && !second)
            {
                currentOwner = param.defaultOwner;
                currentUnits = param.units;
                currentMaxUnits = param.max_units;
                currentType = param.type;
            }
        }
        else switch(mode)
		{
			case Level.LevelMode.ATTACK:
			{
				currentUnits	=	attackUnits;
				currentMaxUnits	=	attackMaxUnits;
				currentOwner	=	attackOwner;
				break;
			}
			case Level.LevelMode.DEFENCE:
			{
				currentUnits	=	defenceUnits;
				currentMaxUnits	=	defenceMaxUnits;
				currentOwner	=	defenceOwner;
				break;
			}
			case Level.LevelMode.NEED_FOR_SPEED:
			{
				// Need for speed halves the player production time once, however often Init
				// retries.
				if(!production_halved)	defaultProduceOneUnitTime	*=	0.5f;
				production_halved	=	true;
				break;
			}
			case Level.LevelMode.CANNON_RUSH :
                {
	                defaultBulletType		=	BulletData.BulletType.GARBAGE;
	                break;
                }
			case Level.LevelMode.KING_OF_THE_HILL:
			{
				currentUnits	=	kingUnits;
				currentMaxUnits	=	kingMaxUnits;
				currentOwner	=	kingOwner;
				
				if(king)
				{
					GameObject _sel_mark	=	(GameObject)Instantiate(Resources.Load("Prefabs/KingTower_sel"));
					_sel_mark.transform.position = transform.position;
					_sel_mark.transform.parent	=	this.transform;
				}
				break;
			}
			case Level.LevelMode.PAZZLE:
			{
				currentUnits	=	pazzleUnits;
				currentMaxUnits	=	pazzleMaxUnits;
				currentOwner	=	pazzleOwner;
				break;
			}
			default:
			{
				break;
			}
		}

		ui_camera	=	Util.GetCamByName("Camera");
		main_camera	=	Camera.main;
		
		// Leaving now keeps _inited false, so Update calls Init again next frame.
		if((ui_camera == null && !firstAttackMovie && !StandartMovie.IsPlaying()) || ID == -1 || main_camera == null )
		{
			return;
		}
		
		if(DomeInfoHolder.GetInstance() == null && !firstAttackMovie && !StandartMovie.IsPlaying())
		{
			return;
		}
		
		_inited				=	true;
		
		// Maps each squad type to its grey tower model under this object. All are hidden here, and
		// SetOwnerView shows the one for Type.
		towers	= new Hashtable();		
		
		towers.Add(SquadData.SquadType.MELEE, 	Util.GetChildByName(transform, "BunkerTowerGray"));
		towers.Add(SquadData.SquadType.SHOOTING, Util.GetChildByName(transform, "BeaconTowerGray"));
		towers.Add(SquadData.SquadType.AIR, 	Util.GetChildByName(transform, "ControlTowerGray"));
		
		foreach(DictionaryEntry e in towers)
		{
			if(e.Value != null)
				(e.Value as GameObject).SetActiveRecursively(false);
		}
		
		ui_camera	=	Util.GetCamByName("Camera");
		main_camera	=	Camera.main;
		
		// Goes through the Owner setter, which starts the radio wave check for a player tower.
		Owner	=	currentOwner;
		// An enemy in Bobby Fisher mode gets half again its maximum, floored: 30 gives 45, 25
		// gives 37.
		if(mode == Level.LevelMode.BOBBY_FISHER_MODE && Owner == SquadData.OwnerType.ENEMY) currentMaxUnits	+= Mathf.FloorToInt(currentMaxUnits * 0.5f);
		float startBonus = UserDataStorage.GetLabItemBonus("unitStart");
		// The start bonus only goes to player towers and is cut to an int: 10 units with a bonus
		// of 2.7 start at 12.
		if(Owner != SquadData.OwnerType.PLAYER) startBonus = 0;
		if(UserDataStorage.mode == Level.LevelMode.HELL && Owner == SquadData.OwnerType.ENEMY) { currentUnits *= 2; currentMaxUnits *= 2; }
		Units			=	currentUnits + (int)startBonus;
		MaxUnits		=	currentMaxUnits;
		
		Type			=	currentType;
		_dataobj.Defence	=	defaultDefence;
		
		wall	=	Util.GetChildByName(transform, "DomeWall");
		
		// The wall model is shown only when defence is above 1.
		if(defaultDefence > 1.0f)
			wall.SetActiveRecursively(true);
		else
			wall.SetActiveRecursively(false);
		
		textHolder	=	Util.GetChildByName(transform, "DomeText");
		
		if(DomeInfoHolder.GetInstance() == null)
		{
			// _inited was already set, so it is undone here to make Update retry.
			_inited	=	false;
			return;
		}
		
		if(DomeInfoHolder.GetInstance() != null)
		{
			// The info panel is spawned 12 units above the text holder and registered with the
			// holder for this tower.
			Vector3 offset	=	new Vector3(0, 12, 0);
			
			GameObject obj 	= 	Instantiate(Resources.Load("Prefabs/DomeInfoPref"), textHolder.transform.position + offset, new Quaternion()) as GameObject;
			tf 				= 	obj.GetComponent<DomeInfoBS>();
			
			tf.SendMessage("Connect", _dataobj);
			DomeInfoHolder.GetInstance().ConnectDome(this, tf);
		}

        if(ai_manager != null)
		{
			ai_manager.SendMessage("ConnectDome", this);
		}
		
		if(attack_manager != null)
		{
			attack_manager.SendMessage("ConnectDome", this);
		}
		
		_bulletPref		=	Resources.Load("Prefabs/Bullet");
		
		SetOwnerView();
		
		arrow	=	Util.GetChildByName(transform, "arrow");
		// Scale zero hides the drag arrow until OnUserMouseDownMove sizes it.
		arrow.transform.localScale	=	new Vector3(0, 0, 0);
		
		prevPos	=	Vector3.zero;
		gameObject.isStatic = true;
	}
	
	
	GameObject rot_target;
	/// <summary>
	/// Only stores the target; Update turns cannon_holder toward it a step each frame.
	/// </summary>
	public void RotateTo(SquadBS data_)
	{
		rot_target	=	data_.gameObject;
	}
	
	/// <summary>
	/// Called from Init and after a capture. It makes sure NAIManager knows the tower, hides the
	/// balance picture and arrow, shows the model for Type, and starts the flash to the owner
	/// material. A model without a root renderer animates its Body child and gets a cannon built
	/// once by bullet type. Last it records the owner and reports recaptures.
	/// </summary>
	public void SetOwnerView()
	{
		if(!NAIManager.IsConnected(this))
		{
			NAIManager.ConnectDome(this);
		}

		AttackBalancePicture.Hide();
		OnOverArrow	=	false;
		if(arrow != null) arrow.transform.localScale	=	Vector3.zero;
		GameObject tower;
		// Type must map to a model that was found in Init, because the result is used without a
		// null check.
		tower	=	towers[Type] as GameObject;
		tower.SetActiveRecursively(true);
		
		// Kept so ClearDome and the OnOverArrow setter can restore the body after a highlight.
		_current_material = GetNeedMaterial();
		
		if(tower.renderer != null)
		{
			ChangeMaterialAnimation(tower, tower.renderer.material, GetNeedMaterial());
		}
		else
		{	
			var body = Util.GetChildByName(tower.transform, "Body");
			ChangeMaterialAnimation(body, body.renderer.material, GetNeedMaterial());
			
			if(_cannon == null)
			{
				cannon_holder	=	Util.GetChildByName(tower.transform, "TowerHolder");
			
				// Splash and garbage use the big cannon, frozen and hydrant the hydrant, cactus
				// and sniper the cactus. Any other bullet type builds no cannon.
				switch(defaultBulletType)
				{
					case BulletData.BulletType.SPLASH:
					case BulletData.BulletType.GARBAGE:
					{
						_cannon =	Instantiate(Resources.Load("Prefabs/Bigcannon"), cannon_holder.transform.position, new Quaternion()) as GameObject;
						break;
					}
					case BulletData.BulletType.FROZEN:
					case BulletData.BulletType.HYDRANT:
					{
						_cannon =	Instantiate(Resources.Load("Prefabs/tower_hydrant2"), cannon_holder.transform.position, new Quaternion()) as GameObject;
						_cannon.transform.localEulerAngles = new Vector3(-90, 0, 0);
						break;
					}
					case BulletData.BulletType.CACTUS:
					case BulletData.BulletType.SNIPER:
					{
						_cannon =	Instantiate(Resources.Load("Prefabs/tower_cactus 1"), cannon_holder.transform.position, new Quaternion()) as GameObject;
						_cannon.transform.localEulerAngles = new Vector3(-90, 0, 0);
						break;
					}
				}
			
				if(_cannon != null)
				{		
					_cannon.transform.parent	=	cannon_holder.transform;
					_cannon.transform.localPosition	=	new Vector3(0, 0, 0);
					_cannon.transform.localScale	=	new Vector3(0.6f, 0.6f, 0.6f);
				
					cannon_holder.transform.localScale = new Vector3(1, 1, 1);
				}
			}
		}
		
		history_owners.Add(Owner);
		int n		=	0;
		bool enemyHeld	=	false;
		// Counts player entries after the first enemy entry. For NEUTRAL, ENEMY, PLAYER, ENEMY,
		// PLAYER that gives n = 2.
		foreach(SquadData.OwnerType o in history_owners)
		{
			if(o == SquadData.OwnerType.ENEMY && !enemyHeld)
			{
				enemyHeld = true;
			}
			else 
			if(enemyHeld && o == SquadData.OwnerType.PLAYER)
			{
				n++;
			}
		}
		
		CurrentLevelData.SetTowerRecaptured(this, n);

		// Filled only while null, so they keep the first model and cursor found.
		if(_tower == null) _tower = towers[Type] as GameObject;
		if(_towerbody == null  && _tower != null)
			_towerbody	=	Util.GetChildByName(_tower.transform, "Body");
		
		if(_arow_cursor == null  && arrow != null) _arow_cursor = arrow.transform.Find("Arrow_cursor").gameObject;
	}
	
	/// <summary>
	/// The material name is a type prefix plus an owner suffix, for example AIR and ENEMY give
	/// "ControlTowerEnemyMat". Any owner other than player or enemy gets the neutral material.
	/// </summary>
	private Material GetNeedMaterial()
	{
		string prefix	=	string.Empty;
		switch(Type)
		{
			case SquadData.SquadType.AIR:
			{
				prefix	=	"Control";
				break;
			}
			case SquadData.SquadType.MELEE:
			{
				prefix	=	"Bunker";
				break;
			}
			case SquadData.SquadType.SHOOTING:
			{
				prefix	=	"Beacon";
				break;
			}
		}
		
		Material 	newMat	;
		switch(Owner)
		{
			
			case SquadData.OwnerType.PLAYER:
			{
				newMat		=	Resources.Load(prefix + "TowerUserMat", 		typeof(Material)) as Material;
				break;
			}
			case SquadData.OwnerType.ENEMY:
			{
				newMat		=	Resources.Load(prefix + "TowerEnemyMat", 		typeof(Material)) as Material;
				break;
			}
			default:
			{
				newMat		=	Resources.Load(prefix + "TowerNeutralMat", 		typeof(Material)) as Material;
				break;
			}
		}
		
		return newMat;
	}
	
	/// <summary>
	/// Sets _changing so the OnOverArrow setter does not restore the old material in the middle of
	/// the flash. It then starts ChangeMat by name with this step's data.
	/// </summary>
	private void ChangeMaterialAnimation(GameObject obj, Material oldMat, Material newMat)
	{
		_changing	=	true;
		
		NewMaterialObject	n	=	new NewMaterialObject();
		n.materialOld	=	oldMat;
		n.materialNew	=	newMat;
		n.obj			=	obj;
		n.owner			=	Owner;
		
		StartCoroutine("ChangeMat", n);
	}
	
	/// <summary>
	/// Each step waits 0.1 s and toggles between the old and new material, then queues the next
	/// step until _change_anim_count reaches zero. It then sets the new material and resets the
	/// count to 6. If the owner changed since the step was queued, the chain stops here without
	/// touching the material.
	/// </summary>
	IEnumerator ChangeMat(NewMaterialObject o)
	{
		yield return new WaitForSeconds(0.1f);
		
		if(o.owner == Owner)
		{
			o.obj.transform.renderer.material	=	o.obj.transform.renderer.material == o.materialOld ? o.materialNew : o.materialOld;
			
			_change_anim_count--;
			if(_change_anim_count > 0)
			{
				ChangeMaterialAnimation(o.obj, o.materialOld, o.materialNew);
			}
			else
			{
				o.obj.transform.renderer.material =	o.materialNew;
				_change_anim_count = 6;
				_changing = false;
			}
		}
	}
	
	/// <summary>
	/// Data for one flash step. owner records who owned the tower when the step was queued.
	/// </summary>
	struct NewMaterialObject
	{
		public Material 	materialOld;
		public Material 	materialNew;
		public GameObject	obj;
		public SquadData.OwnerType		owner;
	}
	
	void ShowFirstAttackText(string text)
	{
		FirstCaptureTextBS.Show(text);
	}
	
	// Update is called once per frame
    void Update () 
	{
		// Nothing else runs until Init has finished.
		if(!_inited)
		{
			Init();
			return;
		}

        // Skips the frame while paused, when the level timer has stopped after the tutorial, or
        // during the tutorial when input is not allowed.
        if(PauseBS.Pause || (LevelTimer.Stopped() && TutorialScript.Complete || (!TutorialScript.Complete && TutorialScript.allow == false))) return;
		
		// Skill effects are only shown on player towers, and any tower not owned by the player
		// removes them.
		if(Owner == SquadData.OwnerType.PLAYER)
        {
            if(SkillLevel.ActiveSkill(SkillLevel.Type.BOOST_PRODUCTION, SquadData.OwnerType.PLAYER))
            {
                AddTowerBoostProductionSkill();
            }
            else 
            {
                Destroy(_stun_production);
                _stun_production = null;
            }

            if(SkillLevel.ActiveSkill(SkillLevel.Type.TOWER_GOD_MODE, SquadData.OwnerType.PLAYER))
            {
                AddTowerGodPowerSkill();
            }
            else 
            {
                Destroy(_stun_sphere);
                _stun_sphere = null;
            }
        }
        else
        {
            Destroy(_stun_production);
            _stun_production = null;

            Destroy(_stun_sphere);
            _stun_sphere = null;
        }
			
		// One production tick every ProduceTimerDelay seconds. Neutral towers never produce.
		if(Time.time - _start_timer >= ProduceTimerDelay && Owner != SquadData.OwnerType.NEUTRAL) 
		{
			_start_timer	=	Time.time;
			ProduceUnits();
			
		}
		
		if(Units > 0 && Owner == SquadData.OwnerType.PLAYER)
		{
			if(UserDataStorage.mode != Level.LevelMode.CHESS || (UserDataStorage.mode == Level.LevelMode.CHESS && ChessModeTimer.IsPlayerTurn()))
			{
				if(Input.GetMouseButtonDown(0))
				{
					mouse_pressed	=	true;
				}
				
				if(mouse_pressed)
				{
					Util.MouseObjInfo mouseInfo	=	Util.GetMouseObjectInfo(Camera.main);
					
					// A press on this tower selects it only if no other tower is selected. Hits on
					// child objects do not count, because the object must be this one.
					if(mouseInfo.gameObj == this.gameObject)
					{
						bool	skip	=	true;
						
						for(int i=0;i<domes.Count;i++)
						{
							DomeBehaviourScript dome	=	domes[i];
							if(dome.selected && dome != this)
							{
								skip	=	false;
								break;
							}
						}
						
						selected	=	skip;
					}
					
					if(Units == 0) selected	=	false;
					
					if(selected)
					{
						selectedDome	=	this;
					}
				}
			}
		}
		
		OnMouseUpOutCheck();
		
		// Ready to fire once more time has passed than the reload time times shotReloadModifier.
		_able_to_shot = Time.time - _start_shot_timer > _defaultShotReloadTime * shotReloadModifier;
	
		if(cannon_holder == null || rot_target == null) return;
		
		float targetAngle	=	Util.RotateObjectByDirection(cannon_holder.transform, rot_target.transform.position, 1f);
		
		// The cannon turns 2 degrees per frame toward the target angle: from 10 toward 15 it moves
		// to 12, and within 2 degrees it snaps.
		if(Mathf.Abs(cannon_angle - targetAngle) > 2f)
		{
			float sign_	=	((cannon_angle - targetAngle) / Mathf.Abs(cannon_angle - targetAngle)) * 2f;
			cannon_angle	=	cannon_angle - sign_;
			
			Util.RotateObjectByDirection(cannon_holder.transform, rot_target.transform.position, sign_);
		}
		else
		{
			cannon_angle	=	targetAngle;
		}
	}
	
	bool IsThisDome(GameObject gmo)
	{
		return gmo == this.gameObject || Util.IsParent(gmo.transform, this.gameObject.name) || (gmo.name == "stun" && gmo.transform.parent == this.transform);
	}
	
	float cannon_angle = 0;
	GameObject cannon_holder;
	
	private bool _changing = false;
	
	private GameObject _tower;
	private GameObject _towerbody;
	private GameObject _arow_cursor;
	
	bool aa_exist	=	false;
	
	/// <summary>
	/// The player's delay is 1/(1 + lab bonus) times defaultProduceOneUnitTime: bonus 0.25 and 2 s
	/// give 1.6 s, and an active boost of factor 2 gives 1.6/2 × 1.5 = 1.2 s. Other owners use
	/// NAIManager's produce_unit_time plus playerSkill, halved for the Bobby Fisher enemy.
	/// </summary>
	private float	ProduceTimerDelay
	{
		get
		{
			float labBonus = 0f;
			switch(Type)
			{
				case SquadData.SquadType.AIR:		labBonus =	UserDataStorage.GetLabItemBonus("genAir");	break;
				case SquadData.SquadType.SHOOTING:	labBonus =	UserDataStorage.GetLabItemBonus("genSho");	break;
				case SquadData.SquadType.MELEE:		labBonus =	UserDataStorage.GetLabItemBonus("genMele");	break;
			}
			
			float m = 1f;
			if(UserDataStorage.mode == Level.LevelMode.BOBBY_FISHER_MODE && Owner == SquadData.OwnerType.ENEMY) m = 0.5f;
			// m is rebuilt here, so the Bobby Fisher factor only applies to enemies. For the
			// player it is always 1 / (1 + labBonus).
			if(Owner == SquadData.OwnerType.PLAYER) m = 1 / (m * (1 + labBonus));
			
			if(SkillLevel.ActiveSkill(SkillLevel.Type.BOOST_PRODUCTION, Owner))
			{
                if(Owner == SquadData.OwnerType.PLAYER)
				    return m * defaultProduceOneUnitTime / SkillLevel.GetSkill(SkillLevel.Type.BOOST_PRODUCTION, Owner).factor * 1.5f; 
                else 
                    return m * NAIManager.instance.produce_unit_time / SkillLevel.GetSkill(SkillLevel.Type.BOOST_PRODUCTION, Owner).factor * 1.5f; 
			}
            else 
            if(Owner == SquadData.OwnerType.PLAYER)
            {
                return m * defaultProduceOneUnitTime; 
            }
            else
            {
                return m * (NAIManager.instance.produce_unit_time + UserDataStorage.playerSkill);
            }
		}
	}

	/// <summary>
	/// Fires only when reloaded and the bullet type is not NONE. The bullet starts at _cannon, gets
	/// the owner, the type and then the target through messages, and its ReloadTime becomes the
	/// next reload wait.
	/// </summary>
	public void Shot(Vector3 data_)
	{
		if(_able_to_shot && defaultBulletType != BulletData.BulletType.NONE)
		{
			SoundManager.Play(SoundManager.CANNON_SHOT, 
				volume: 0.3f);
			
			GameObject obj	=	Instantiate(_bulletPref, _cannon.transform.position , transform.rotation) as GameObject;
			obj.GetComponent<BulletBS>().DataObj.Owner = Owner;
			obj.SendMessage("SetData", defaultBulletType);
			obj.SendMessage("MoveTo", data_);
			
			BulletBS d 	=	obj.GetComponent<BulletBS>();
			_defaultShotReloadTime	=	d.DataObj.ReloadTime;
			
			_start_shot_timer	=	Time.time;
			_able_to_shot		=	 false;
		}
	}

    public bool AbleToShot
    {
        get
        {
            return _able_to_shot;
        }
    }

	/// <summary>
	/// Does nothing when the tower has no units. The squad is created with SetData(this) before the
	/// units are taken away. The amount removed is Units × UnitsPart rounded with Mathf.Round,
	/// which rounds halves to even: a part of 0.5 takes 4 of 7 but 2 of 5.
	/// </summary>
	public void SendSquad(Vector3 data_, DomeBehaviourScript dome_ = null)
	{
		if(Units <= 0) return;

        ChessModeTimer.SetTurnFlag(SquadData.OwnerType.NEUTRAL);

        lastUnit	=	Instantiate(Resources.Load("Prefabs/SquadPref"), transform.position, transform.rotation) as GameObject;
		lastUnit.SendMessage("SetData", this);
		lastUnit.SendMessage("MoveTo", data_);
		
		if(Owner == SquadData.OwnerType.PLAYER)
		{
			SoundManager.Play(SoundManager.GO + "_" + Type.ToString().ToLower() + "_voice", 
				volume: 0.25f);
		}

        time_last_send_squad = Time.time;
		
		Units 		-= 	(int)Mathf.Round(Units * ConstantsData.UnitsPart);
		
		SquadBS 	d	=	lastUnit.GetComponent<SquadBS>();
		
		d.SetMoveAble(true);

        if(attack_manager != null)
        {
            attack_manager.SendMessage("ConnectSquad", d);
        }
        else
        {
            Debug.Log("attack_manager is NULL");
        }

        if (dome_ == null)
            return;

        // The AA mark goes up on the target only when an enemy squad is sent at a player tower
        // that IsSquadStronger expects to lose, and only if no mark is already shown.
        if (!dome_.aa_exist &&
            d.Owner == SquadData.OwnerType.ENEMY &&
            dome_.Owner == SquadData.OwnerType.PLAYER &&
            dome_.IsSquadStronger(d))
        {
            dome_.ShowAAAnimation();
            dome_.SquadAttacking = d;
        }
		
	}
	
	/// <summary>
	/// A point above the text holder is projected through the main camera to the screen and back
	/// through the UI camera, so the mark sits over the tower in UI space. DestroyAA removes it
	/// after 1 s.
	/// </summary>
	public void ShowAAAnimation()
	{
		Vector3 textPos	= 	Camera.main.WorldToScreenPoint(textHolder.transform.position + new Vector3(1, 18, 0));	
		Camera camera		=	Util.GetCamByName("Camera");
		textPos			=	camera.ScreenToWorldPoint(textPos);
		
		GameObject _aaPref	=	(GameObject)Instantiate(Resources.Load("Prefabs/comic_aa"));
		_aaPref.transform.position			=	textPos;
		_aaPref.transform.parent			=	transform;
		_aaPref.name						=	"AA";
		aa_exist	=	true;
		
		StartCoroutine("DestroyAA", 1f);
	}
	
	/// <summary>
	/// Matches the mark by the child name "AA" given in ShowAAAnimation.
	/// </summary>
	IEnumerator DestroyAA(float time)
	{
		yield return new WaitForSeconds(time);
		aa_exist		=	false;
		
		Transform t	=	transform.FindChild("AA");
		
		if(t && t.gameObject)
		{
			Destroy(t.gameObject);	
		}
	}
	
	/// <summary>
	/// Predicts a fight without dice: it uses talantDefenceBonus instead of the crit version, so no
	/// crit roll or effect happens. It returns true when the tower would not win, ties included: 10
	/// units at attack 1 against 12 at 1 gives −2, so true.
	/// </summary>
	bool	IsSquadStronger(SquadBS opponent)
	{
		int	opp_count		=	(int)opponent.Units;
		
		float my_skill = SkillLevel.ActiveSkill(SkillLevel.Type.BOOST_UNIT, Owner) ? SkillLevel.GetSkill(SkillLevel.Type.BOOST_UNIT, Owner).factor : 1;
		float enemy_skill = SkillLevel.ActiveSkill(SkillLevel.Type.BOOST_UNIT, opponent.Owner) ? SkillLevel.GetSkill(SkillLevel.Type.BOOST_UNIT, opponent.Owner).factor : 1;
		
		float my_lab_bonus			=	(_dataobj.Owner == SquadData.OwnerType.PLAYER) ? talantDefenceBonus : 1f;
		float enemy_lab_bonus		=	(opponent.Owner == SquadData.OwnerType.PLAYER) ? opponent.talantAttackBonus : 1f;
		
		float my_attack	=	_dataobj.Defence * _dataobj.BonusAginstType(opponent.Type) * my_skill * my_lab_bonus;
		float op_attack	=	opponent.BonusAginstType(_dataobj.Type) 	 * enemy_skill * enemy_lab_bonus;
		
		my_attack += GetDomeBonusAgainstLab(opponent.Type);
		
		float result		=	Units * my_attack - opp_count * op_attack;
		return(result <= 0);
	}
	
	private void ClearDome()
	{
		if(_towerbody != null && _current_material != null)
		{
			HilightDomeScript.ClearDome(_towerbody, _current_material);
			Vector3 newPos = Input.mousePosition;
			if(prevPos.x != newPos.x || prevPos.y != newPos.y || prevPos.z != newPos.z)
				HilightDomeScript.Clear(_arow_cursor);
		}
	}
	
	/// <summary>
	/// A release is a mouse-up or any touch ending. In chess the selection drops on the enemy's
	/// turn. A release runs OnUserMouseUp; otherwise drag handling runs only when the mouse moved
	/// since last frame.
	/// </summary>
	private void 	OnMouseUpOutCheck()
	{
		bool touchend = false;
		
		for(int i=0;i<Input.touchCount;++i)
		{
			if(Input.GetTouch(i).phase.Equals(TouchPhase.Ended))
			{
				touchend	=	true;
			}
		}
		
		if(Input.GetMouseButtonUp(0) || touchend)
		{
			mouse_pressed	=	false;
		}
		
		if(selected)
		{
            if(UserDataStorage.mode == Level.LevelMode.CHESS && ChessModeTimer.IsEnemyTurn())
            {
                selected = false;
                arrow.transform.localScale = new Vector3(0, 0, 0);
                SetAllOnOverArrowFalse();
            }

            if(Input.GetMouseButtonUp(0) || touchend )
            {           
                mouse_pressed		=	false;
                selected			=	false;
                selectedDome		=	null;
                
                OnUserMouseUp();
                
            }
            else
            {
                Vector3 newPos = Input.mousePosition;
                if(prevPos.x != newPos.x || prevPos.y != newPos.y || prevPos.z != newPos.z)
                {
                    prevPos = newPos;
                }
                else return;
                
                if(Owner == SquadData.OwnerType.PLAYER)	OnUserMouseDownMove();
            }
		}
	}
	
	/// <summary>
	/// Goes through the OnOverArrow setter, so each tower also has its highlight cleared.
	/// </summary>
	private void SetAllOnOverArrowFalse(DomeBehaviourScript except = null)
	{
		foreach(DomeBehaviourScript d in domes)
		{
			if(except != null && d == except) continue;
			d.OnOverArrow = false;
		}
	}

	Level.LevelMode mode;
	
	/// <summary>
	/// Length is distance divided by 14 × scale.x, capped at 0.8. With scale 5, 35 units gives 0.5
	/// and 100 units gives 0.8.
	/// </summary>
	void RotateScaleArrow(Vector3 point, bool scale)
	{
		Util.RotateObjectByDirectionInst(arrow.transform, point);
		if(scale)
		{
			float dist	=	Vector3.Distance(this.transform.position, point);
			float max	=	this.transform.localScale.x * 14;
			arrow.transform.localScale	=	new Vector3(0.1f, 0.1f, dist / max > 0.8f ? 0.8f : dist / max);
		}
	}
	
	GameObject hilighted_dome_last;
	
	/// <summary>
	/// A zero hit point from GetHit means no ground hit or a pointer over this tower, so every
	/// highlight is dropped. Otherwise a point 50 units past the pointer is tested with NAIManager
	/// for a path and for the first object in the way.
	/// </summary>
	private void	OnUserMouseDownMove()
	{
		RaycastHit	hit		=	GetHit();	
		
		if(hit.point.x == 0 && hit.point.y == 0 && hit.point.z ==0 )
		{
			hilighted_dome_last = null;
			SetAllOnOverArrowFalse();
			return;
		}
		
		RotateScaleArrow(hit.point, scale: true);
		
		Vector3 dir		=	hit.point - this.transform.position;
		// y is zeroed after normalising, so the push is horizontal and shorter than 50 when the
		// pointer lies above or below the tower.
		dir.Normalize();
		dir.y	=	0;
		
		Vector3	point_	=	hit.point + dir * 50f;
		
		bool connected	=	NAIManager.instance.CanGoFromTo(this, point_);
		
		GameObject is_to_obj	=	NAIManager.instance.ObjectBetweenPos(transform.position, point_, Type);
		
		if(!connected)
		{
            // The arrow is red when the way is blocked by anything but a wall, and white when a
            // wall blocks it.
            if(is_to_obj == null || is_to_obj.name != "Wall")
            {
				HilightDomeScript.HilightArrowRed(arrow.transform.Find("Arrow_cursor").gameObject);
            }
            else
            {
                HilightDomeScript.HilightArrowWhite(arrow.transform.Find("Arrow_cursor").gameObject);
            }
			hilighted_dome_last = null;
			SetAllOnOverArrowFalse();
			return;
		}
		
        if(is_to_obj == null)
        {
			hilighted_dome_last = null;
			SetAllOnOverArrowFalse();
            return;
        }
		
		DomeBehaviourScript dome	=	null;
		
		// Air squads pass over thorns, so the search starts again from the thorns to find what
		// lies behind them.
		if(is_to_obj.name.ToLower().IndexOf("thorns") > -1 && Type == SquadData.SquadType.AIR)
		{
			is_to_obj	=	NAIManager.instance.ObjectBetweenPos(is_to_obj.transform.position, point_);
		}
		
		if(is_to_obj == null) return;
		
		switch(is_to_obj.name)
		{	
			// Points at the neutral tower's arrow. When the pointer is past the tower, the length
			// uses 0.7 of the distance to it, with 10 × scale.x as the divisor.
			case "NeutralDomePref":
			{
				dome			=	is_to_obj.GetComponent<DomeBehaviourScript>();
				Util.RotateObjectByDirectionInst(arrow.transform, dome.arrow.transform.position);
				
				float dist	=	Vector3.Distance(this.transform.position, hit.point);
				float dist2	=	Vector3.Distance(this.transform.position, dome.transform.position);
				float max	=	this.transform.localScale.x * 10f;
				if(dist > dist2) dist	=	dist2 * 0.7f;
				arrow.transform.localScale	=	new Vector3(0.1f, 0.1f, dist / max > 0.8f ? 0.8f : dist / max);
				RotateScaleArrow(dome.arrow.transform.position, scale: false);
				last_send_point = dome.arrow.transform.position;
				break;
			}
			case "teleport_trigger_collider":
			{
				// The real target is the tower the teleport leads to from here, while the arrow
				// points at the teleport itself.
				TeleportBS t_	=	is_to_obj.GetComponent<TeleportBS>();
				GameObject obj	=	t_.GetHitDataFrom(this.gameObject).toObj;
				dome			=	obj.GetComponent<DomeBehaviourScript>();
				Util.RotateObjectByDirectionInst(arrow.transform, t_.transform.position);
				
				float dist				=	Vector3.Distance(this.transform.position, hit.point);
				float max				=	this.transform.localScale.x * 10f;
				arrow.transform.localScale	=	new Vector3(0.1f, 0.1f, dist / max > 0.8f ? 0.8f : dist / max);
				RotateScaleArrow(t_.transform.position, scale: false);
				last_send_point = t_.transform.position;
				break;
			}
		}
		
		if(dome == null) 
		{
			hilighted_dome_last = null;
			SetAllOnOverArrowFalse();
			return;
		}
		
		// The target tower is highlighted and every other tower cleared. The arrow is coloured by
		// type against a tower with another owner and white against an own one, and the balance
		// picture is shown for targets the player does not own.
		dome.OnOverArrow	=	true;
		hilighted_dome_last	=	dome.gameObject;

		HilightDomeScript.HilightByType(Type, dome.Type, (dome.towers[dome.Type] as GameObject).transform.Find("Body").gameObject);

		if(dome.Owner != Owner) {
			HilightDomeScript.HilightArrowByType(Type, dome.Type, arrow.transform.Find("Arrow_cursor").gameObject);
		}
		else {
			HilightDomeScript.HilightArrowWhite(arrow.transform.Find("Arrow_cursor").gameObject);
		}
		SetAllOnOverArrowFalse(dome);
		
		if(dome.Owner != SquadData.OwnerType.PLAYER)
		{
			AttackBalancePicture.Show(dome.gameObject, dome.tf.transform.position, Type, dome.Type, dome.defaultDefence);
		}
		else
		{
			AttackBalancePicture.Hide();
		}
	
	}
	
	/// <summary>
	/// Only player towers send squads. A squad goes out only when the tutorial allows it and a
	/// target was highlighted. Levels below 11 show right or wrong feedback from the type priority.
	/// All highlights and the arrow are then cleared.
	/// </summary>
	private void	OnUserMouseUp()
	{
		selected	=	false;
		AttackBalancePicture.Hide();
		if(_dataobj.Owner != SquadData.OwnerType.PLAYER) return;
		
		GameObject p = (hilighted_dome_last != null) ? hilighted_dome_last.gameObject : null;
		FirstLevelTutorial.MouseUpCheck(p);
		
		arrow_direction	=	new Vector3(0, -10, 0);
		
		RaycastHit	hit		=	GetHit();
		
		if((hit.point.x == 0 && hit.point.y == 0 && hit.point.z ==0) ||  hit.transform == null)
		{
			arrow.transform.localScale	=	new Vector3(0,0,0);
			SetAllOnOverArrowFalse();
			this.hilighted_dome_last = null;
			return;
		}
		
		if(FirstLevelTutorial.RightSecondDome() && this.hilighted_dome_last != null)
		{
			DomeBehaviourScript d= hilighted_dome_last.GetComponent<DomeBehaviourScript>();
			if(d != null)
			{
				if(NAIManager.TypePriority(Type, d.Type) == -1 && d.Owner != SquadData.OwnerType.PLAYER )
				{
					HandHelper.WrongTurn();
                    if(CurrentLevelData.current.real_level_number < 11)
                        CorrectWrongText.ShowCorrect(false);
				}
                else if(NAIManager.TypePriority(Type, d.Type) == 1)
				{
                   if(CurrentLevelData.current.real_level_number < 11)
				        CorrectWrongText.ShowCorrect(true);
				}
			}
			SendSquad(last_send_point, d);
		}
		
		foreach(DomeBehaviourScript d in domes)
		{
			// Writes the field directly, skipping the setter, and ClearDome then restores the body
			// even during a material flash.
			d.onOverArrow	=	false;
			d.ClearDome();
		}
		arrow.transform.localScale	=	new Vector3(0,0,0);
	}
	
	/// <summary>
	/// Keeps a hit on the object named "Plane" as the ground point. RaycastAll gives hits in no
	/// guaranteed order, so a hit on this tower returns the zero point wherever it falls in the
	/// array. With no plane the point also stays zero.
	/// </summary>
	RaycastHit GetHit()
	{
		Ray 		ray		=	Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit[] 	hits	=	Physics.RaycastAll(ray);
		
		RaycastHit	hitf	=	new RaycastHit();
		hitf.point			=	new Vector3(0,0,0);
		
		for(int i=0;i<hits.Length;i++)
		{
			if((hits[i].transform).name == "Plane") hitf	=	hits[i];
			if((hits[i].transform).gameObject == this.gameObject) 
			{
				hitf.point			=	new Vector3(0,0,0);
				return hitf;
			}
		}
		
		return hitf;
	}
	
	/// <summary>
	/// Defence times the type bonus, without lab or skill factors.
	/// </summary>
	public float GetBonusAgainst(SquadData.SquadType data_)
	{
		return _dataobj.Defence * _dataobj.BonusAginstType(data_);
	}
	
	/// <summary>
	/// Disabling the squad makes a second trigger from it return early, so it is counted once. A
	/// squad from the same owner is added to the drip and walks in. Against a defender in god mode
	/// the attacker dies without a fight. Otherwise CountAttackResult settles it.
	/// </summary>
	void OnEnemyAttack(SquadBS opponent)
	{
		if(atttackSquads.IndexOf(opponent) > -1)
		{
			atttackSquads.Remove(opponent);
			StartCoroutine("DestroyAA", 0f);
		}
		
		if(!opponent.enabled) return;
		opponent.enabled	=	false;
        if(UserDataStorage.mode == Level.LevelMode.CHESS)
        {
            StartCoroutine("WaitForSwithTurn", 1);
        }
		SquadData.OwnerType 	op_owner	=	opponent.Owner;
		
		if(op_owner == Owner)
		{
			add_units	=	add_units + (int)opponent.Units;
			if(!add_units_started) StartCoroutine("AddUnit");
			opponent.SendMessage("WalkInDome", this);
			
            
			return;
		}
		
		if(SkillLevel.ActiveSkill(SkillLevel.Type.TOWER_GOD_MODE, Owner) && opponent.Owner != this.Owner)
		{
            
			opponent.ShowAttackAnimation(false);
			opponent.KillUnits();
			return;
		}
		
		opponent.ShowAttackAnimation(true);
		
		CountAttackResult(opponent);
	}

    IEnumerator WaitForSwithTurn(float time)
    {
        yield return new WaitForSeconds(time);
        ChessModeTimer.SwitchTurn();
    }

    public void UnitInDome()
    {
        
    }
	
	/// <summary>
	/// Runs only when the tower is lost: it plays the pass or capture sound, hands the tower to the
	/// attacker, spawns blue or red waves for a non-neutral owner, refreshes the view and lets the
	/// squad walk in.
	/// </summary>
	void WaitForWalkIn(SquadBS opponent)
	{
		// Sounds :        
        if(Owner != opponent.Owner)
        {
            if (Owner == SquadData.OwnerType.PLAYER)
            {
                SoundManager.Play(SoundManager.PASS_TOWER, 
                    volume: 0.2f); 
            }
            else
            if (opponent.Owner == SquadData.OwnerType.PLAYER)
            {
                SoundManager.Play(SoundManager.CAPTURE_TOWER, 
                    volume: 0.15f);
            }
        }

        Owner = opponent.Owner;
		
		if(Owner != SquadData.OwnerType.NEUTRAL)
		{
			GameObject	wavePref	=	(GameObject)Instantiate(Resources.Load("Effects/" + (Owner == SquadData.OwnerType.PLAYER ? "BlueWaves" : "RedWaves")), transform.position + new Vector3(0, 4, 0), transform.rotation);
		}
		
		SetOwnerView();
		
		selected	=	false;
		
		opponent.SendMessage("WalkInDome", this);
		
	}
	
	/// <summary>
	/// One plus the lab defence bonus for this tower's type: a bonus of 0.2 gives 1.2.
	/// </summary>
	float talantDefenceBonus
	{
		get
		{
			float defence	=	1f;
			
			string labKey = string.Empty;
			switch(Type)
			{
			case SquadData.SquadType.MELEE:		labKey	=	"defMele";		break;
			case SquadData.SquadType.AIR:		labKey	=	"defAir";		break;
			case SquadData.SquadType.SHOOTING:	labKey	=	"defSho";		break;
			}
			defence	+=	UserDataStorage.GetLabItemBonus(labKey);
			
			return defence;
		}
	}

    /// <summary>
    /// Each read rolls the crit chance again. On success it multiplies by 4 (1.2 becomes 4.8), logs
    /// it and shows the crit effect, so it is read once per fight.
    /// </summary>
    float talantDefenceWithCritBonus
    {
        get
        {
            float defence = talantDefenceBonus;

            string critKey = string.Empty;
            string labKey = string.Empty;
            switch(Type)
            {
                case SquadData.SquadType.MELEE:		critKey	=	"critdefMele"; break;
                case SquadData.SquadType.AIR:       critKey    =   "critdefAir";     break;
                case SquadData.SquadType.SHOOTING:  critKey    =   "critdefSho";   break;
            }
            // labKey stays empty here, so this adds the lab bonus stored under the empty key.
            defence	+=	UserDataStorage.GetLabItemBonus(labKey);

            float critChance = UserDataStorage.GetLabItemBonus(critKey);

            if(Util.GetChance(critChance))
            {
                defence *= 4; 
                Debug.Log("Defence crit: " + defence);
                ShowCritEffect();
            }

            return defence;
        }
    }
	
	
	/// <summary>
	/// The fight compares defender Units × my_attack with attacker count × op_attack. If the
	/// defender wins, its survivors are floor(result/my_attack): 10 × 1.5 − 8 × 1 = 7 leaves 4.
	/// Otherwise the attacker keeps floor(−result/op_attack) and takes the tower, with capture
	/// bonuses added, and its survivors then drip back in through AddUnit.
	/// </summary>
	void		CountAttackResult(SquadBS opponent)
	{
		SquadData.OwnerType	op_owner	=	opponent.Owner;
		int		opp_count		=	(int)opponent.Units;
		
		float my_skill = SkillLevel.ActiveSkill(SkillLevel.Type.BOOST_UNIT, Owner) ? SkillLevel.GetSkill(SkillLevel.Type.BOOST_UNIT, Owner).factor : 1;
		float enemy_skill = SkillLevel.ActiveSkill(SkillLevel.Type.BOOST_UNIT, opponent.Owner) ? SkillLevel.GetSkill(SkillLevel.Type.BOOST_UNIT, opponent.Owner).factor : 1;
		
		float my_lab_bonus			=	(_dataobj.Owner == SquadData.OwnerType.PLAYER) ? talantDefenceWithCritBonus : 1f;
		float enemy_lab_bonus		=	(opponent.Owner == SquadData.OwnerType.PLAYER) ? opponent.talantAttackWithCritBonus : 1f;
		
		float my_attack	=	_dataobj.Defence * _dataobj.BonusAginstType(opponent.Type) * my_skill * my_lab_bonus;
		float op_attack	=	opponent.BonusAginstType(_dataobj.Type) 	 * enemy_skill * enemy_lab_bonus;
		
		// Only one lab bonus is ever applied per fight. A player tower adds it to its defence, and
		// a player squad adds it to its attack on any other tower.
		if(Owner == SquadData.OwnerType.PLAYER)
		{
			my_attack += GetDomeBonusAgainstLab(opponent.Type);
		}
		else if(opponent.Owner == SquadData.OwnerType.PLAYER)
		{
			op_attack += GetSquadBonusAgainstLab(opponent);
		}
		
		// Pending reinforcements join the defence before the fight is counted.
		Units		+=	add_units;
		add_units		=	0;
		add_units_started	=	false;
		
		float result		=	Units * my_attack - opp_count * op_attack;
		
		if(result >= 0)
		{
			result		=	Mathf.Floor(result / my_attack);
			
			if(Owner == SquadData.OwnerType.PLAYER)
			{
				CurrentLevelData.AddKilledUnits(opp_count, opponent.Type);
				CurrentLevelData.AddLostUnits((int)(Units - result));
			}
			
			opponent.KillAll();
			Units		=	result;
			return;
		}
		else
		{
			add_units			=	0;
			result		=	Mathf.Floor(-result / op_attack);
			
			if(Owner == SquadData.OwnerType.PLAYER)
			{
				CurrentLevelData.AddKilledUnits((int)(opp_count - result), opponent.Type);
				CurrentLevelData.AddLostUnits((int)Units);
			}
			if(Owner == SquadData.OwnerType.ENEMY)
			{
				CurrentLevelData.AddKilledUnits((int)Units, Type);
				CurrentLevelData.AddLostUnits((int)(opp_count - result));
			}
			
			// Losing the neutral king tower in King of the Hill ends the game, with a win when the
			// attacker is the player.
			if(Owner == SquadData.OwnerType.NEUTRAL && king && UserDataStorage.mode == Level.LevelMode.KING_OF_THE_HILL)
			{
				CurrentLevelData.HandleGameOver(op_owner == SquadData.OwnerType.PLAYER);
			}
			
			// With 4 defenders at 1 against 10 attackers at 1, the result is −6 and 6 attackers
			// remain.
			opponent.Units	=	result;
			opponent.UpdateUnits();
		}
		
		if(op_owner == SquadData.OwnerType.PLAYER)
		{
			CurrentLevelData.AddTowesCaptured(1, Type);
			
			if(UserDataStorage.mode == Level.LevelMode.COLONIZATION && first_capture_by_user)
			{
				first_capture_by_user = false;
				float time_bonus = LevelData.GetColonAddTimeByLevel(CurrentLevelData.current.level_number);
				LevelTimer.AddTime(time_bonus);
				ColonFlyText.Show(Localization.instance.Get("#First_tower_capture") + " +" + time_bonus + " " + Localization.instance.Get("#Seconds"));
			}
			
			if(DomeAttackBS.first_player_capture)
			{
				// A first player capture gives 5 units plus the unitFC lab bonus cut to an int.
				int moreunits	=	5;
				
				// lab skill afterscore
				float	defmore	=	UserDataStorage.GetLabItemBonus("unitFC");
				
				if(op_owner != SquadData.OwnerType.PLAYER)	defmore	=	0f;
				
				if(defmore > 0f)
				{
					moreunits	+=	(int)(defmore);
				}
				
				result			+=	moreunits;
				
				if(moreunits > 0)
				{
					ShowFirstAttackText(Localization.instance.Get("#first_capture") + " +" + moreunits + " " + Localization.instance.Get("#units"));
				}
			}

            // This local hides the field of the same name. The field receives the total at the end
            // of the method.
            int add_units = getBonusUnitsAfterCapture();
            if(add_units > 0)
            {
                result			+=	add_units;
                ShowFirstAttackText(Localization.instance.Get("#skill_reinforcement_bonus") + " +" + add_units + " " + Localization.instance.Get("#units"));
            }
			
			DomeAttackBS.first_player_capture = false;
		}
		else
		{
			if(Owner == SquadData.OwnerType.PLAYER)
			{
				CurrentLevelData.AddTowesLost(1);
			}
			
			if(DomeAttackBS.first_enemy_capture)
			{
				DomeAttackBS.first_enemy_capture = false;
				int moreunits	=	0;
				result			+=	moreunits;
			}
		}
		
		WaitForWalkIn(opponent);
		
		// The tower is emptied after the handover, and the survivors plus bonuses arrive through
		// the AddUnit drip.
		Units		=	0f;
		add_units		+=	(int)(result);
		
		if(!add_units_started) StartCoroutine("AddUnit");
	}

	/// <summary>
	/// Every 0.21 s it adds 3 units while more than 3 are pending, otherwise 1. Anything above 20
	/// pending is added at once. With 30 pending: 3, then 7 at once, then 17, 14, 11, 8, 5, 2, 1,
	/// 0.
	/// </summary>
	IEnumerator AddUnit()
	{
		// The flag is set before the first wait, so a second arrival within that 0.21 s joins
		// this drip.
		add_units_started	=	true;
		yield return new WaitForSeconds(0.21f);

		if(add_units > 3)
		{
			Units += 3;
			add_units -= 3;
		}
		else if(add_units > 0)
		{
			Units++;
			add_units--;
		}
		
		if(add_units > 20)
		{
			Units += add_units - 20;
			add_units -= add_units - 20;
		}
		if(add_units > 0)
		{
			StartCoroutine("AddUnit", add_units);
		}
		else
		{
			add_units = 0;
			add_units_started = false;
		}
	}
	
	/// <summary>
	/// Mirrors AddUnit but subtracts. It takes one unit even when 3 or fewer are pending, and sets
	/// its flag only after the first wait.
	/// </summary>
	IEnumerator SubUnit()
	{
		
		yield return new WaitForSeconds(0.21f);
		sub_units_started	=	true;
		
		if(sub_units > 3)
		{
			Units -= 3;
			sub_units -= 3;
		}
		else
		{
			Units--;
			sub_units--;
		}
		
		if(sub_units > 20)
		{
			Units -= sub_units - 20;
			sub_units -= sub_units - 20;
		}
		
		if(sub_units > 0)
		{
			StartCoroutine("SubUnit");
		}
		else
		{
			sub_units = 0;
			sub_units_started = false;
		}
		
	}
	
	/// <summary>
	/// Waits 0.4 s if a squad was sent within the last second, otherwise none, before settling the
	/// fight.
	/// </summary>
	IEnumerator WaitForCountResult(SquadBS opponent)
	{
		yield return new WaitForSeconds((Time.time - time_last_send_squad > 1) ? 0 : 0.4f);
		CountAttackResult(opponent);
	}
	
	
	
	/// <summary>
	/// Ignores the squad this tower just sent, colliders not named as a squad collider, and squads
	/// whose parent tower is this one.
	/// </summary>
	void OnTriggerEnter(Collider myCollision)
	{
		if(myCollision.gameObject == lastUnit || myCollision.gameObject.name != SquadBS.COLLIDER_NAME) return;
		
		SquadBS squad	=	myCollision.gameObject.GetComponent<SquadBS>();
		
		if(squad.IsThisDomeParent(this)) return;
		
		OnEnemyAttack(squad);

        timer = 0;
	}
	
	/// <summary>
	/// Two separate rolls, one on the type's lab key and one on "help", each worth 3 units, so the
	/// result is 0, 3 or 6.
	/// </summary>
	int getBonusUnitsAfterCapture()
    {
        string skillname = string.Empty;
        float  chance    = 0;
        string skill2    = "help";
        float  chance2   = 0;
        
        int bonusUnits = 0;
        
        switch(Type)
        {
            case SquadData.SquadType.MELEE:		skillname = "dipMele";	break;
            case SquadData.SquadType.AIR:		skillname = "dipAir";		break;
            case SquadData.SquadType.SHOOTING:	skillname = "dipSho";	break;
        }
        
        
        
        chance  =  UserDataStorage.GetLabItemBonus(skillname); 
        if(Util.GetChance(chance))
        {
            bonusUnits += 3;
            Debug.LogWarning("Bonus Units For " + Type + " : " + bonusUnits);
        }
        
        chance2  =  UserDataStorage.GetLabItemBonus(skill2); 
        if(Util.GetChance(chance2))
        {
            bonusUnits += 3;
            Debug.LogWarning("Bonus Units For Magic: " + bonusUnits);
        }
            
        return bonusUnits;
    }
	
	/// <summary>
	/// The tower's lab defence bonus scaled by its type bonus against the attacker: 1.5 × 0.2 adds
	/// 0.3 to my_attack.
	/// </summary>
	float GetDomeBonusAgainstLab(SquadData.SquadType enemy)
	{
		float	defbonus	=	0;
		switch(Type)
		{
			case SquadData.SquadType.AIR:		defbonus	=	UserDataStorage.GetLabItemBonus("defAir");		break;
			case SquadData.SquadType.SHOOTING:	defbonus	=	UserDataStorage.GetLabItemBonus("defSho");	break;
			case SquadData.SquadType.MELEE:		defbonus	=	UserDataStorage.GetLabItemBonus("defMele");	break;
		}
		
		return _dataobj.BonusAginstType(enemy) * defbonus;
	}
	
	/// <summary>
	/// The same sum for a player squad, using the squad's type and its bonus against this tower.
	/// </summary>
	float GetSquadBonusAgainstLab(SquadBS	player)
	{
		float	defbonus	=	0;
		switch(player.Type)
		{
			case SquadData.SquadType.AIR:		defbonus	=	UserDataStorage.GetLabItemBonus("defAir");	break;
			case SquadData.SquadType.SHOOTING:	defbonus	=	UserDataStorage.GetLabItemBonus("defSho");	break;
			case SquadData.SquadType.MELEE:		defbonus	=	UserDataStorage.GetLabItemBonus("defMele");	break;
		}
		
		return player.BonusAginstType(Type) * defbonus;
	}
	
	/// <summary>
	/// Created once and named "stun". Update destroys it when the skill ends or the owner is not
	/// the player.
	/// </summary>
	void	AddTowerGodPowerSkill()
	{
        if(_stun_sphere != null) return;
		_stun_sphere		=	(GameObject)Instantiate(Resources.Load("GodShield"), transform.position, transform.rotation);
		_stun_sphere.transform.position	+=	new Vector3(0, -4, 0);
		_stun_sphere.name	=	"stun";
		_stun_sphere.transform.parent	=	transform;
	}
	
	void	AddTowerBoostProductionSkill()
	{
        if(_stun_production != null) return;
		_stun_production		=	(GameObject)Instantiate(Resources.Load("Effects/BoostProduction_fx"), transform.position, transform.rotation);
		_stun_production.transform.position	+=	new Vector3(0, -4, 0);
		_stun_production.name	=	"stun";
		_stun_production.transform.parent	=	transform;
	}
	
	public DomeData DataObj
	{
        get
        {
            return _dataobj;
        }
    }
	
	public float MaxUnits
	{
		get
		{
			return _dataobj.MaxUnits;
		}
		
		set
		{
			_dataobj.MaxUnits	=	value;	
		}
	}
	
	/// <summary>
	/// Reads are floored, so 7.9 shows as 7, and Units += 1 stores 8, dropping the fraction.
	/// </summary>
	public float Units
	{
		get
		{
			return Mathf.FloorToInt(_dataobj.Units);
		}
		
		set
		{
			_dataobj.Units	=	value;	
		}
	}
	
	public SquadData.OwnerType Owner
	{
		get
		{
			return _dataobj.Owner;
		}
		
		set
		{
			// Restarts the radio wave chain on every owner change, so only a player tower keeps it
			// running.
			_dataobj.Owner	=	value;
            this.StopCoroutine("CheckRadioWave");
            if(value == SquadData.OwnerType.PLAYER)
            {
                this.StartCoroutine("CheckRadioWave");
            }
		}
	}
	
	public SquadData.SquadType Type
	{
		get
		{
			return _dataobj.Type;
		}
		
		set
		{
			_dataobj.Type	=	value;	
		}
	}
	
	/// <summary>
	/// Adds one unit per tick (salBonus is zero) unless the tutorial is unfinished, the tower is
	/// full, or the mode is Pazzle.
	/// </summary>
	void ProduceUnits()
	{
		if(!TutorialScript.Complete) return;
		if(Units >= MaxUnits) return;
		if(UserDataStorage.mode == Level.LevelMode.PAZZLE) return;
		
		float	salBonus		=	0f;

		Units += 1 + 1 * salBonus;

		if(Owner == SquadData.OwnerType.PLAYER)	CurrentLevelData.AddProducedUnits(1, Type);
	}
}
