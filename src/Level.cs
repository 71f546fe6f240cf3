/*
 * A map node for one level. It holds the level's links to the levels that follow it, its state
 * (locked, unlocked or captured) and the sprites, star rows and name label that show that state.
 * LocationMapManager.Init calls Init on each level and then assigns State. Each State assignment
 * hides every view element and shows the set for the new state; capturing also unlocks each
 * not-yet-captured level in the copied next list. Star sprites are filled from stored per-mode
 * star counts. Clicking an unlocked or captured level fills and opens the game window with this
 * level's data.
 */
using UnityEngine;
using System.Collections.Generic;

public class Level : MonoBehaviour {

    // *** VISUAL EDITOR TOOLS BEGIN ***
    public string name ="Level ";
    public bool lastLevelOnIsland;
    public int unlockIsland;
    public Type type;
    public Level[] next;
    public int number;

    public string text1 = "#location_window_text_1_level_";
    public string text2 = "#location_window_text_2_level_";
    /// <summary>
    /// Six slots by default. Slots left at DEFAULT are skipped when counting completed modes, but
    /// every slot still counts in modes.Length, both for all_modes and for how many mode stars are
    /// enabled.
    /// </summary>
    public LevelMode[] modes = new LevelMode[6];

    public LevelMode mode;

    public enum LevelMode
    {
        DEFAULT = 0,
        STAY_ALIVE = 1,
        WIN_IN = 2,
        ATTACK = 3,
        DEFENCE = 4,
        ABLEPSIA = 5,
        HELL = 6,
        NEED_FOR_SPEED = 7,
		BOBBY_FISHER_MODE = 8,
		NOT_ONE_STEP_BACK = 9,
		CANNON_RUSH = 10,
		PAZZLE = 11,
		KING_OF_THE_HILL = 12,
		CHESS = 13,
		COLONIZATION = 14,
		ON_EQUAL = 15,
		KILL_THE_BOSS = 16
		
    }

    public enum Type
    {
        CITY,
        VILLAGE
    }

    public enum StateType
    {
        CAPTURED,
        UNLOCKED,
        LOCKED
    }


	/// <summary>
	/// True only for the object named MapLevel42. LocationMapManager.lockedByPremiumLevel uses this
	/// to find the level that premium unlocks.
	/// </summary>
	public bool lockedByPremium
	{
		get
		{
			return gameObject.name == "MapLevel42";
		}

	}
    public int _number_real;

	/// <summary>
	/// Static, so it is shared by every Level and outlives any single map instance. Start fills it
	/// with number to number_real pairs, and GetRealNumber reads it.
	/// </summary>
	private static Dictionary<int, int> level_num = new Dictionary<int, int>();
	
    public int number_real
    {
        get
        {
            // Parsed once and then cached, with 0 standing for not yet parsed. Example: an object
            // named MapLevel12 gives 12. If anything other than digits is left after removing
            // MapLevel, Convert.ToInt32 throws a FormatException.
            if (_number_real == 0)
            {
                string str = gameObject.name;
                str = str.Replace("MapLevel", string.Empty);
                _number_real = System.Convert.ToInt32(str);
            }
            return _number_real;
        }

    }

    private Level[] next_lev;


    void Start()
    {
		// Removing an existing key first lets a later Level with the same number replace the
		// entry, because Dictionary.Add would throw on a duplicate key.
		if ( level_num.ContainsKey(number) ) {
			level_num.Remove(number);
		}
		
		level_num.Add(number, number_real);

		title = "#name_level_" + number;
    }
	void OnEnable()
	{
		title = "#name_level_" + number;
	}



    // *** VISUAL EDITOR TOOLS END ***

    public Level _prev_level;

    public Level prev_level
    {
        get  {   return _prev_level;    }
    }


    public string _title;

    /// <summary>
    /// Assigning title runs the key through Localization and writes the result into nameLabel. That
    /// also makes nameLabel look up its child on first use.
    /// </summary>
    string title
    {
        get
        {
            return _title;
        }
        set
        {
            _title = value;
            string loclized = Localization.instance.Get(_title);
            nameLabel.text = loclized;
        }
    }

    private bool all_modes
    {
        // Compares against modes.Length - 1. With the default six slots, five completed modes make
        // this true, and four leave it false.
        get { return completed_modes == modes.Length - 1; }
    }
    private int completed_modes
    {
        // Counts the non-DEFAULT slots that have at least one stored star. Every read goes back to
        // UserDataStorage for each slot.
        get
        {
            int res  = 0;
            for ( int i = 0 ; i < modes.Length ; i++)
            {
                if ( modes[i] != LevelMode.DEFAULT)
                {
                    if (UserDataStorage.GetLevelModeStarsNumber(number, modes[i]) > 0)
                    {
                        res++;
                    }
                    
                }

            }
            return res;
        }
    }




    public UISprite cityLocked;
    public UISprite cityCaptured;
    public UISprite cityCanCapture;

    private UISprite notAllCapruted;
    public UILabel _nameLabel;

    public StateType _state;

    private UILabel _starsCount_TF;
    private UISprite _starsCount_Star;
    private GameObject _defaultStarsContainer;
    private GameObject _modesStarsContainer;

    private UILabel starsCount_TF
    {
        // Found under the StarsContainer child on first use and then cached. A missing child makes
        // the chained lookup throw a NullReferenceException.
        get
        {
            if (_starsCount_TF == null)
            {
                Transform mySC = gameObject.transform.Find("StarsContainer");
                _starsCount_TF = mySC.Find("StarsCountTF").gameObject.GetComponent<UILabel>();
            }
            return _starsCount_TF;
        }
    }
    private UISprite starsCount_Star
    {
        get
        {
            if (_starsCount_Star == null)
            {
                Transform mySC = gameObject.transform.Find("StarsContainer");
                _starsCount_Star = mySC.Find("StarSprite").gameObject.GetComponent<UISprite>();
            }
            return _starsCount_Star;
        }
    }

    private GameObject defaultStarsContainer
    {
        get
        {
            if (_defaultStarsContainer == null)
            {
                _defaultStarsContainer = transform.FindChild("DefaultModeStars").gameObject;
            }
            return _defaultStarsContainer;
        }

    }

    private GameObject modesStarsContainer
    {
        get
        {
            if (_modesStarsContainer == null)
            {
                _modesStarsContainer = transform.FindChild("AllModeStars").gameObject;
            }
            return _modesStarsContainer;
        }

    }

    private List<UISprite> _level_modes;

    private List<UISprite> level_modes
    {
        get
        {
            // Rebuilt while null or empty. It fetches Star_1 to Star_n, where n is the child count
            // of AllModeStars, so every child there must follow that naming: three children must
            // be Star_1, Star_2 and Star_3.
            if (_level_modes == null || _level_modes.Count == 0)
            {
                _level_modes = new List<UISprite>();
                int cnt = modesStarsContainer.transform.childCount;
                for ( int i = 0 ;  i < cnt  ; i++)
                {
                    UISprite star = modesStarsContainer.transform.FindChild("Star_"+(i+1).ToString()).GetComponent<UISprite>();
                    _level_modes.Add(star);
                }
            }
            return _level_modes;
        }
    }



    public UILabel nameLabel
    {
        get
        {
            if (_nameLabel == null)
            {
                _nameLabel = transform.FindChild("LevelNameTF").GetComponent<UILabel>();
                    
            }
           return _nameLabel;
        }
    }
    private void initLockedIsland()
    {
        // Only levels tied to an island (unlockIsland > 0) are checked here. Island 5 hides the
        // level for non-premium users, and any island still locked hides it as well. Either case
        // overrides the LockedView that the State setter has just shown.
        if (unlockIsland > 0)
        {
            LockedIslandScript ils = LocationMapManager.GetInstance().GetIsland(unlockIsland);
			if (unlockIsland == 5 && !UserDataStorage.IsPremium){
				HideAll ();
			}
            if (ils != null && ils.locked)
            {
                HideAll();
                return;
            }
        }
    }
    private void initModes()
    {
        string starSpriteName = "star";
        string emptyStarSpriteName = "star_canvas";

        // A mode star is enabled when its index is below modes.Length and filled when its index is
        // below completed_modes. Example: 6 modes with 2 completed fill stars 0 and 1 and leave
        // stars 2 to 5 empty. completed_modes is recomputed on each pass of the loop.
        for (int i = 0; i < level_modes.Count; i++)
        {
            UISprite star = level_modes[i];
            Vector3 _localPosition = star.transform.localPosition;
            Vector3 _localScale = star.transform.localScale;
            bool show_star = i < modes.Length;
            bool full_star = i < completed_modes;
            star.enabled = show_star;
            star.spriteName = (full_star ? starSpriteName : emptyStarSpriteName);
            star.transform.localPosition = _localPosition;
            star.transform.localScale = _localScale;
        }

        // The default row always uses the three children Star_1 to Star_3, filled up to the stored
        // DEFAULT star count. Example: 2 stored stars fill Star_1 and Star_2.
        int stars_default = UserDataStorage.GetLevelModeStarsNumber(number, LevelMode.DEFAULT);
        for (int i = 0; i < 3; i++)
        {
            bool full_star = i < stars_default;
            UISprite star = defaultStarsContainer.transform.FindChild("Star_" + (i + 1).ToString()).GetComponent<UISprite>();
            star.spriteName = (full_star ? starSpriteName : emptyStarSpriteName);
        }
    }

    private void initGraphics()
    {
        // Replaces the inspector-assigned sprites with children found by name. It must run before
        // any State change, because HideAll touches all four sprites, and notAllCapruted is set
        // nowhere else.
        cityCanCapture = transform.FindChild("CityCanCapture").gameObject.GetComponent<UISprite>();
        cityCaptured = transform.FindChild("CityCaptured").gameObject.GetComponent<UISprite>();
        cityLocked = transform.FindChild("CityLocked").gameObject.GetComponent<UISprite>();
        notAllCapruted = transform.FindChild("NotAll").gameObject.GetComponent<UISprite>();
    }
    /// <summary>
    /// Returns 0 for any number that no Level's Start has registered.
    /// </summary>
    public static int GetRealNumber(int num)
    {
        if (level_num.ContainsKey(num))
        {
            return level_num[num];
        }
        return 0;
    }

    /// <summary>
    /// Runs before the first State assignment. Both the graphics it finds and the next_lev array it
    /// builds are used by the State setter.
    /// </summary>
    public void Init()
    {
        initGraphics();
        initModes();

        // Copies next before any State change, because setting CAPTURED walks next_lev. A null
        // entry in next stays null here and is passed over there.
        next_lev = new Level[next.Length];
        for (int i = 0; i < next.Length; i++)
        {
            if (next[i] == null) continue;
            next_lev[i] = next[i];
        }
        gameObject.active = true;
        title = "#name_level_" + number;
    }

    public StateType State
    {
        get
        {
            return _state;
        }
        set
        {
            // Every assignment first hides all view elements, so views never stack. Reading
            // next_lev in the CAPTURED case needs Init to have run. The unlocked follow-on levels
            // do not cascade any further, because UNLOCKED touches no other level.
            _state = value;
            HideAll();
            switch (_state)
            {
                case StateType.CAPTURED:
                    CapturedView();
                    for (int i = 0; i < next_lev.Length; i++)
                    {
                        if (next_lev[i] != null && next_lev[i].State != StateType.CAPTURED)
                        {
                            next_lev[i].State = StateType.UNLOCKED;
                        }
                    }
                    break;
                case StateType.UNLOCKED:
                    UnlockedView();
                    break;
                case StateType.LOCKED:
                    LockedView();
                    initLockedIsland();
                    break;
                default :
                    LockedView();
                    break;

            }
        }
    }
    /// <summary>
    /// FalseLock and falseUnlock change only the view and leave _state as it is. MoveToPosition
    /// shows a just-reached level as locked until the camera move ends, and then
    /// OnCompleteMoveToOpenedLevel calls falseUnlock.
    /// </summary>
    public void FalseLock()
    {
        LockedView();
    }
    public void falseUnlock()
    {
        UnlockedView();
    }
    void HideAll()
    {

        // Deactivates every state sprite, the name label and both star containers. It depends on
        // initGraphics having set the sprites.
        GameObject lockedLevel = cityLocked.gameObject;
        bool show = false;
        notAllCapruted.gameObject.active = show;
        nameLabel.gameObject.active = show;
        cityCanCapture.gameObject.active = show;
        cityCaptured.gameObject.active = show;
        lockedLevel.active = show;
        defaultStarsContainer.SetActiveRecursively(false);
        modesStarsContainer.SetActiveRecursively(false);

    }

    void CapturedView()
    {

        HideAll();
        // The full captured sprite shows only when all_modes holds; otherwise the NotAll sprite
        // shows. The star rows are refreshed from storage after they are activated.
        if (all_modes)
        {
            cityCaptured.gameObject.active = true;
        }
        else
        {
            notAllCapruted.gameObject.active = true;
        }

        nameLabel.gameObject.active = true;
        defaultStarsContainer.SetActiveRecursively(true);
        modesStarsContainer.SetActiveRecursively(true);
        initModes();
    }
    void LockedView()
    {
        HideAll();
        cityLocked.gameObject.active = true;
        nameLabel.gameObject.active = true;
        defaultStarsContainer.SetActiveRecursively(false);
        modesStarsContainer.SetActiveRecursively(false);
        
    }
    void UnlockedView()
    {
        HideAll();
        nameLabel.gameObject.active = true;
        cityCanCapture.gameObject.active = true;
        defaultStarsContainer.SetActiveRecursively(true);
        modesStarsContainer.SetActiveRecursively(true);
        initModes();
    }

    void OnVirtualClick()
    {
        // Clicks on locked levels are ignored. The window gets the localized name, the number,
        // this Level and the current mode before it is shown.
        if ((State == StateType.UNLOCKED) || (State == StateType.CAPTURED))
        {
            NGameWindowScript window = (NGameWindowScript)WindowManager.GetWindow("NGameWindow");
            window.level_name = Localization.instance.Get("#name_level_" + number);
            window.level_number = number;
            window.level = this;
            window.mode = mode;
            WindowManager.ShowWindow("NGameWindow", true);

        }

    }

	
	/// <summary>
	/// Orders by number_real, highest first. Example: real numbers 12 and 7 give -1, so 12 sorts
	/// ahead of 7.
	/// </summary>
	public static int compareFunc(Level lev_1 , Level lev_2)
	{
		if(lev_1.number_real >  lev_2.number_real){
			return -1;
		}
		if(lev_1.number_real <  lev_2.number_real){
			return 1;
		}
		return 0;
	}

}
