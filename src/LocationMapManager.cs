/*
 * Builds and drives the level map. Init runs on every enable: it gathers the child Level
 * components into the static Levels table keyed by number and sets each to locked. It then links
 * each level to its previous level and applies stored progress to capture and unlock levels and to
 * open or close islands. Start stores the instance, moves the camera to the newest unlocked
 * follow-on level and shows a stored all-modes reward once. When that level was just reached by
 * completing its predecessor, the camera animates there and the level stays drawn as locked until
 * the move ends. Static tables and accessors let other code look levels up by number or by real
 * number.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class LocationMapManager : MonoBehaviour {

    /// <summary>
    /// Keys are Level.number and values are Level. It is static and cleared at each Init.
    /// </summary>
    public static Hashtable Levels = new Hashtable();
    public static int current_level;

    /// <summary>
    /// Maps Level.number to number_real. It is static and nothing here clears it.
    /// </summary>
    static public Dictionary<int, int> Level_Scene_Numbers = new Dictionary<int, int>();

    private Texture2D _mouseTexture;
    private Camera _cam;
    private bool _onOver;

    public static LocationMapManager _instance;

    public PremiumIslandScript _premiumIsland;
	public PremiumIslandScript premiumIsland
    {
        get
        {
			if(_premiumIsland == null){
				_premiumIsland = transform.FindChild("IslandLock_Premium").GetComponent<PremiumIslandScript>();
			}
            return _premiumIsland;
        }
    }
    public static int LevelsCount
    {
        get
        {
            // Returns 0 until an instance is stored, even if Levels already holds entries.
            if (_instance == null)
            {
                return 0;
            }
            return Levels.Count;
        }
    }

    public void OpenLockedIsland(int island_id)
    {
        // Records the island as unlocked, then moves the camera to it and passes the island's
        // OpenWithAnimation to the move. An unknown id gives null here, and the later position
        // read throws.
        LockedIslandScript lis = GetIsland(island_id);
        UserDataStorage.addUnlockedIsland(island_id);
        GetComponent<Drag_Zoom>().MoveToPositionAnim(lis.transform.position, lis.OpenWithAnimation);
    }

    public void OpenLockedByPremium()
    {
        Level buyPremiumLevel =  lockedByPremiumLevel;
        if (buyPremiumLevel != null)
        {
            // Unlocks only when there is no previous level or the previous level is captured;
            // otherwise the state is left as it is.
            if ((buyPremiumLevel.prev_level == null) || (buyPremiumLevel.prev_level.State == Level.StateType.CAPTURED))
            {
                buyPremiumLevel.State = Level.StateType.UNLOCKED;
            }
        }
    }

    public Level lockedByPremiumLevel
    {
        get
        {
            // Returns the first level, in Hashtable order, for which lockedByPremium holds, or
            // null if there is none.
            foreach (DictionaryEntry entr in Levels)
            {
                Level level = entr.Value as Level;
                if (level.lockedByPremium)
                {
                    return level;
                }
            }
            return null;
        }

    }
    public List<LockedIslandScript> _LockedIslands;
    public List<LockedIslandScript> LockedIslands
    {
        get
        {
            // Rebuilt while empty from the direct children that carry a LockedIslandScript, sorted
            // with LockedIslandScript.CompareIslands.
            if (_LockedIslands == null || _LockedIslands.Count == 0)
            {
                _LockedIslands = new List<LockedIslandScript>();
                for (int i = 0; i < transform.childCount; i++)
                {
                    LockedIslandScript li = transform.GetChild(i).GetComponent<LockedIslandScript>();
                    if (li != null)
                    {
                        _LockedIslands.Add(li);
                    }
                }
                _LockedIslands.Sort(LockedIslandScript.CompareIslands);
            }
            return _LockedIslands;

        }
    
    }
    public  static int GetRealLevelNumber ( int number) 
    {
        // Reverse lookup by linear scan. Given a number_real, it returns the Level.number mapped
        // to it, or 0. Example: with the mapping 3 to 12, passing 12 returns 3.
        foreach ( KeyValuePair<int,int> pair in Level_Scene_Numbers ) {
            if ( pair.Value == number ) {
                return pair.Key;
            }
        }
        return 0;
    }
    public static int GetLevelSceneNumber ( int real_number) 
    {
        // Looks up by Level.number and returns the stored number_real, or 0 when the key is
        // absent.
        if ( Level_Scene_Numbers.ContainsKey(real_number) ) {
            return Level_Scene_Numbers[real_number];
        }
        return 0;
    }

    public static void onPremiumBought ()
    {
        // Throws if no instance has been stored.
        _instance.OpenLockedByPremium();
    	
    }
    public LockedIslandScript GetIsland(int island_id)
    {
        for (int i = 0; i < LockedIslands.Count ; i++)
        {
            if (LockedIslands[i].island_id == island_id)
            {
                return LockedIslands[i];
            }

        }
        return null;
        
    }
    // Use this for initialization
    void Start()
    {
        _instance = this;
        MoveToPosition();
        // A nonzero stored reward is shown and then reset to 0, so it appears only once.
        if (UserDataStorage.Level_With_Modes_Reward != 0)
        {
            DailyWindowScript.ShowAllModesCompletedBonus(UserDataStorage.Level_With_Modes_Reward);
            UserDataStorage.Level_With_Modes_Reward = 0;
        }
    }
    public static  void  OpenAll ()
	{
		// Unlocks every level regardless of progress. Because it goes through State, each level's
		// view changes too.
		foreach (DictionaryEntry pair in Levels) {
			(pair.Value as Level).State = Level.StateType.UNLOCKED;
		}
	}
    public delegate void  VoidDelegate();
    public void Init()
    {
        _instance = this;
        Levels.Clear();
        // -1 keeps the screen from sleeping.
        Screen.sleepTimeout = -1;
        _cam = Camera.mainCamera;
        // User data is loaded before any level reads stars or progress.
        UserDataStorage.LoadUser();
        foreach (Transform tf in transform)
        {
            // Only children whose name contains level and that carry a Level component count. The
            // first level with a given number is the one kept in Levels.
            if (tf.gameObject.name.ToLower().IndexOf("level") != -1)
            {
                Level l = tf.gameObject.GetComponent<Level>();
                if (l == null) continue;
                if (!Levels.ContainsKey(l.number))
                {
                    Levels.Add(l.number, l);
                }

                // Each level's mapping is added once, so later Init calls keep it.
                if (!Level_Scene_Numbers.ContainsKey(l.number))
                {
                    Level_Scene_Numbers.Add(l.number, l.number_real);
                }
                // Init must come before the State assignment, because the setter uses the graphics
                // and next_lev that Init sets up.
                l.Init();
                l.State = Level.StateType.LOCKED;

               
            }   
			
			if(FPSCounter.GetFPS() < 20){
				if(tf.gameObject.name.ToLower().IndexOf("snowy") != -1 || tf.gameObject.name.ToLower().IndexOf("volcanosmoke") != -1){
					tf.gameObject.active = false;
				}
			}
        }

        List<int> levels = UserDataStorage.LevelsCaptured;
        int i_ = -1;
        int count = levels.Count;




        // Level 31 is unlocked before captures are applied, so if it is captured, that later
        // assignment replaces this one. A missing key yields null, which is skipped.
        Level firstLevel = Levels[31] as Level;
        if (firstLevel != null)
        {
            firstLevel.State = Level.StateType.UNLOCKED;
        }

        // Links each level back to the level before it, which the unlock pass and MoveToPosition
        // rely on. Empty entries in next are passed over.
        foreach (DictionaryEntry pair in Levels)
        {
            Level level = pair.Value as Level;
            for (int i = 0; i < level.next.Length; i++)
            {
                if (level.next[i] != null) level.next[i]._prev_level = level;
            }
        }

        // Captured levels are applied in stored order, and each one unlocks its not-yet-captured
        // next levels; a later captured entry overrides that unlock. Numbers missing from Levels
        // are skipped.
        while (++i_ < count)
        {
            int number = System.Int32.Parse("" + UserDataStorage.LevelsCaptured[i_]);
            Level lev = null;
            if (Levels.ContainsKey(number))
            {
                lev = Levels[number] as Level;
            }
            if ((lev == null))
            {
                continue;
            }
            lev.State = Level.StateType.CAPTURED;
        }

        foreach (DictionaryEntry pair in Levels)
        {
            Level lev = pair.Value as Level;
            // On opened islands, a locked level becomes unlocked when it has no previous level or
            // the previous one is captured.
            if (UserDataStorage.isIslandOpened(lev.unlockIsland))
            {
                if (lev.State == Level.StateType.LOCKED && ((lev._prev_level == null) || lev._prev_level.State == Level.StateType.CAPTURED))
                {
                    lev.State = Level.StateType.UNLOCKED;
                }
            }

        }
        // Runs after the normal unlock pass, and it still respects the premium level's
        // predecessor.
        if (UserDataStorage.IsPremium)
        {
            OpenLockedByPremium();
        }

        // Makes each island's view match its locked flag.
        for ( int i_ls = 0 ; i_ls < LockedIslands.Count ; i_ls ++)
        {
            LockedIslandScript lif = LockedIslands[i_ls];
            if (!lif.locked)
            {
                lif.Open();
            }
            else
            {
                lif.Close();
            }

        }
    }
    void OnEnable()
    {
        // Every enable rebuilds Levels and reapplies progress.
        Init();
    }
    void OnDisable()
    {
    }
    
    public static LocationMapManager GetInstance()
    {
        return _instance;
    }


	public static Level GetLevel(int num)
	{
		// The Hashtable indexer gives null for a missing number, so this returns null instead of
		// throwing.
		return Levels [num] as Level;
	}
	
    public static Level GetLevelByRealNum(int real_num ){
        foreach (DictionaryEntry pair in Levels)
        {
            Level lvl = pair.Value as Level;
            if (lvl.number_real == real_num ){
                return lvl;
            }
		}
        return null;
	}

    /// <summary>
    /// Picks the locked island with the smallest island_id. If no island is locked, it returns the
    /// premium island.
    /// </summary>
    MonoBehaviour getNextLockedIsland()
    {
        LockedIslandScript res = null;

        for ( int i = 0 ; i < LockedIslands.Count ; i++)
        {
            if (LockedIslands[i].locked)
            {
                if ((res == null) || (res.island_id > LockedIslands[i].island_id))
                {
                    res = LockedIslands[i];
                }
            }
        }
        MonoBehaviour mb;
        if (res != null)
        {
            mb = res;

        }
        else
        {
            mb = premiumIsland;
        }
        return mb;
        

    }

    Level getLastOpenedLevel()
    {
        // Walks the completed levels from the last stored entry backwards and returns the first
        // UNLOCKED level in a next list. It returns null when nothing is completed or no follow-on
        // level is unlocked. Example: if the last completed level's next holds one captured and
        // one unlocked level, the unlocked one is returned.
        Level res = null;
        if (UserDataStorage.AllCompletedLevels.Count == 0)
        {
            return res;
        }

        for (int j = UserDataStorage.AllCompletedLevels.Count - 1; j > -1 ; j--)
        {
            Level lastComplLevel = GetLevel( UserDataStorage.AllCompletedLevels[j].level_number );
            if(lastComplLevel == null)
            {
                Debug.Log("lastComplLevel");
                continue;
            }
            for (int i = 0; i < lastComplLevel.next.Length; i++)
            {
              
                Level nextLevel = lastComplLevel.next[i];
                if (nextLevel.State == Level.StateType.UNLOCKED)
                {
                    return nextLevel;
                }

            }
        }
        
        return res;

    }

	public void MoveToPosition()
	{
		Level currLevel = getLastOpenedLevel();
         
        Level firstLevel = GetLevel(31);
        

		if(currLevel != null){
			Vector3 pos = currLevel.transform.position;
		
            // When the target's previous level is the one just completed, the target is shown
            // locked and the marker is reset to 0 so this happens once, and the camera animates
            // there. Otherwise the camera jumps straight to the target.
            if	((currLevel.prev_level != null) && (UserDataStorage.Just_Completed_Level == currLevel.prev_level.number)) 
			{
				currLevel.FalseLock();
                UserDataStorage.Just_Completed_Level = 0;
				GetComponent<Drag_Zoom>().MoveToPositionAnim(pos,OnCompleteMoveToOpenedLevel);
				Debug.Log("ANIM MOVE TO LEVEL " + isJustDragged);
            }
			else{
				GetComponent<Drag_Zoom>().moveToPosition(pos);
			}
		}else
        if (firstLevel.State != Level.StateType.CAPTURED)
        {
            GetComponent<Drag_Zoom>().moveToPosition(firstLevel.transform.position);
        }

	}

	
	void OnCompleteMoveToOpenedLevel()
	{
		// Recomputes the target rather than storing it from MoveToPosition. It finds the same
		// level when progress is unchanged during the move.
		Level currLevel = getLastOpenedLevel();
		currLevel.falseUnlock();
        BaseWindowScript.showSpark(currLevel.gameObject, "open_wave");
	}

    public static bool isJustDragged
    {
        // Reads Drag_Zoom on the stored instance, so it throws if no instance is set.
        get { return _instance.GetComponent<Drag_Zoom>().isJustDragged; }
    }
}
