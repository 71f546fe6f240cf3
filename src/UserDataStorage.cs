/*
 * Wraps the persisted player record that NUserData.GetInstance() returns in one static API. Most
 * members read or change a field on that record and then save it. The crystal and star setters
 * also feed resource quests and tell the UI that money changed. The exp setter runs NewLevelCheck,
 * which can raise the player level and recalculates the cached thresholds that GetExpBarPercent
 * uses. Lab research, skill charges, achievements, level modes, quests and islands all pass
 * through these helpers, so one action can touch several of them. For example, opening a lab item
 * adds quest progress and achievement progress.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UserDataStorage : MonoBehaviour {
    public struct LevelStatus {
        public Level.LevelMode mode;
        public int stars_num;
    }
    /// <summary>
    /// Numbering starts at 1, so no money type equals 0, which AddQuestProgress treats as matching
    /// any value.
    /// </summary>
    public enum MoneyType {
        CRYSTAL=1,
        STARS,
        ACTIVATED
    }
    /// <summary>
    /// Cached record that the _dataobj getter sets. Members that read this field directly only see
    /// a record after _dataobj has been read at least once.
    /// </summary>
    static NUserData dataobj;
    /// <summary>
    /// Fetches the instance again on every access and refreshes the cached field.
    /// </summary>
    private static NUserData _dataobj {
        get {
            dataobj = NUserData.GetInstance();
            return dataobj;
        }
    }

    /// <summary>
    /// Set by AddLevelCompleted the first time a level is completed. Nothing here clears it.
    /// </summary>
    public static int Just_Completed_Level = 0;
    /// <summary>
    /// Set by AddLevelModeFinished when a level earns the all-modes reward.
    /// </summary>
    public static int Level_With_Modes_Reward = 0;

    /// <summary>
    /// Experience at which the current level starts. Together with _next_level_exp it is
    /// recalculated by NewLevelCheck and read by GetExpBarPercent. Until NewLevelCheck runs, the
    /// values stay at 0 and 100.
    /// </summary>
    static private float _cur_level_exp = 0;
    static private float _next_level_exp = 100;
    static private GameConstantsBase _gcb = new GameConstantsBase();
    public static Level.LevelMode mode = Level.LevelMode.DEFAULT;
    static bool achiveSended = true;
    public static float playerSkill = 0;

    //flags
    public static bool isFirstInLab {
        get { return _dataobj.has_been_in_lab == 0; }
        set { 
            // The flag is stored inverted: setting true ("first time") writes 0 and setting false
            // writes 1. Each of these flag setters saves at once.
            _dataobj.has_been_in_lab = (!value)? 1 : 0;
            SaveUser();
        }
    }

    public static bool isFirstActivate {
        get { return _dataobj.has_been_activating_skill == 0; }
        set { 
            _dataobj.has_been_activating_skill = (!value)? 1 : 0;
            SaveUser();
        }
    }

    public static bool isFirstTimeSkill {
        get { return _dataobj.has_been_using_skill == 0; }
        set { 
            _dataobj.has_been_using_skill = (!value)? 1 : 0;
            SaveUser();
        }
    }

    public static bool CompletedZeroLevel {
        get { return _dataobj.watched_start_movie == 1; }
        set { 
            // Unlike the flags above, this one is stored directly, with 1 meaning true.
            _dataobj.watched_start_movie = (true == value)? 1 : 0;
            SaveUser();
        }
    }


    //lab_items
    public static bool hasLabItems {
        get {
            // An item only counts once its level is above 0, so records that LabItemLevel creates
            // at level 0 do not make this true.
            for (int i = 0; i < _dataobj.lab_items.Count; i++) {
                if (_dataobj.lab_items[i].level > 0) {
                    return true;
                }
            }
            return false;
        }
    }

    //tutorial
    public static bool IsTutorialComplete (int level) {
        return _dataobj.HasTutorial(level);
    }

    //modes
    public static List<int> HasEnteredMode {
        get {
            // An empty list is padded with 17 zeros on first read. A list that is not empty is
            // returned unchanged, whatever its length.
            if (_dataobj.has_entered_mode.Count == 0) {
                for (int i = 0; i < 17; i++) {
                    _dataobj.has_entered_mode.Add(0);
                }
            }
            return _dataobj.has_entered_mode; 
        }
        set { _dataobj.has_entered_mode = value; }
    }

    public static List<int> LevelsCaptured {
        get { return _dataobj.levels_captured; }
        set { 
            // The "levComplete" achievement advances only when the new list has more entries than
            // the stored one. Assigning back the same list instance after adding to it gives equal
            // counts. This setter does not save.
            if (_dataobj.levels_captured.Count < value.Count) {
                AddAchiveState("levComplete", 1);
            }
            _dataobj.levels_captured = value;
        }
    }

    public static bool IsLevelCaptured (int level) {
        // Linear search through the getter.
        for (int i = 0; i < LevelsCaptured.Count; i++) {
            if (LevelsCaptured[i] == level) {
                return true;
            }
        }
        return false;
    }

    public static float exp {
        get { 
            return _dataobj.exp; 
        }
        set { 
            _dataobj.exp = value;
            // Can raise at most one level per assignment, and the new level is saved together with
            // the new exp.
            NewLevelCheck(_dataobj.exp);
            Debug.Log("level: " + _dataobj.level +
                " "+GetExpBarPercent());
            _dataobj.SaveUser();
        }
    }

    public static float crystals {
        get { return _dataobj.crystals; }
        set { 
            // The difference is truncated to an int. For example, going from 10 to 25.5 gives 15.
            // Spending gives a negative value, which is clamped to 0 below, so only gains count
            // toward quests.
            int _gained = (int)(value - _dataobj.crystals);
            _dataobj.crystals = value;
            // Passes the amount gained (nothing when spending) as progress, with the money type as
            // the quest's second value.
            AddQuestProgress(QuestsData.QUEST_TYPE.COLLECT_RESOURCE, Math.Max(_gained, 0), (int)MoneyType.CRYSTAL);
            _dataobj.SaveUser();
            BroadcastForMoneyChange();
        }
    }

    public static float stars {
        get { return _dataobj.stars; }
        set { 
            // Unlike crystals, quest progress is added before the new value is stored, so the save
            // inside AddQuestProgress still writes the old star count. The save below then writes
            // the new one.
            AddQuestProgress(QuestsData.QUEST_TYPE.COLLECT_RESOURCE, Math.Max((int)(value - _dataobj.stars), 0), (int)MoneyType.STARS);
            _dataobj.stars = value;
            _dataobj.SaveUser();
            BroadcastForMoneyChange();
        }
    }

    
    public static void BroadcastForMoneyChange () {
        // Always broadcasts to UIRoot. The game-scene UI is told as well, but only when its
        // instance exists.
        UIRoot.Broadcast("setPriceColor");
        UIRoot.Broadcast("initMoneyPanel");

        if (UIGameBS.Instance != null) {
            UIGameBS.Instance.BroadcastMessage("initCrystalInfo");
            UIGameBS.Instance.BroadcastMessage("setPriceColor");
        }
    }

    public static float rang {
        get { return _dataobj.rang; }
        set { 
            _dataobj.rang = value;
            _dataobj.SaveUser();
        }
    }

    public static float GetExpBarPercent () {
        // Guards against division by zero. For example, at level 0 with no level-up, NewLevelCheck
        // leaves both thresholds at 0.
        if (_next_level_exp == _cur_level_exp) return 0;
        // Fraction of the current level's span. For example, at level 2 the thresholds are 100 and
        // 300, so 200 exp gives 0.5.
        return ( (_dataobj.exp-_cur_level_exp )/(_next_level_exp-_cur_level_exp) );
    }

    public static float NextLevelExp {
        get { return _next_level_exp; }
    }

    static void SetLevel () {
    }
    /***User profile***/
    public static int lvl {
        get { return _dataobj.level; }
    }

    //user lab_items methods
    public static NUserData.LabItemGroupData GetLabGroup(string group_id) {
        return _dataobj.GetLabGroup(group_id);
    }

    public static void SetGroupLevel(string group_id, int level) {
        _dataobj.SetGroupLevel(group_id, level);
        SaveUser();
    }

    public static void SetGroupActivatedCount(string group_id, int activated_count) {
        _dataobj.SetGroupActivatedCount(group_id, activated_count);
        SaveUser();
    }

    public static bool HasLabItem(string id_) {
        return _dataobj.HasLabItem(id_);
    }

    public static int LabItemLevel (string id_) {
        // Reading the level of an unknown item creates a record for it, so GetLabItem below finds
        // one.
        if (!_dataobj.HasLabItem(id_)) {
            _dataobj.AddLabItem(id_, 0);
        } else {
            if (_dataobj.GetLabItem(id_).level == 0) {
                _dataobj.SetLabItem(id_, 0);
            }
        }
        return _dataobj.GetLabItem(id_).level;
    }

    public static float GetLabItemBonus (string id_) {
        // A positive bonus from the chosen active item takes precedence. Otherwise the passive
        // research bonus is returned.
        float _acitve_bonus = GetActiveItemBonus(id_);
        if (_acitve_bonus > 0) {
            return _acitve_bonus;
        }
        return GetPassiveItemBonus(id_);
    }

    public static int GetDailyBonus () {
        return _gcb.dailyBonus; 
    }

    public static void UnlockLabItem (string id) {
        //flurry
        string event_name = ("UNLOCK_GROUP_" +id);
        Dictionary<string, string> parameters_ = new Dictionary<string, string>();
        // Logs the star total before the unlock is saved.
        parameters_.Add("total stars", stars.ToString());
        FlurryAndroid.logEvent(event_name, parameters_);

        _dataobj.UnlockLabItem(id);
        SaveUser();

    }

    public static bool IsLabItemUnlocked (string id) {
        return _dataobj.IsLabItemUnlocked(id);
    }

    public static void UnlockLabGroup (string id) {
        _dataobj.UnlockLabGroup(id);
        SaveUser();
    }

    public static bool IsLabGroupUnlocked (string id) {
        return _dataobj.IsLabGroupUnlocked(id);
    }

    public static void OpenLabItem(string id_) {
        // Checked before the level is raised, so the tutorial appears only while no item has a
        // level above 0.
        if (!hasLabItems) {
            SceneManager.tutorWindow.showTutorWindow("first_lab_item");
        }
        
        if (!_dataobj.HasLabItem(id_)) {
            _dataobj.AddLabItem(id_, 1);
        } 
        int _lvl;
        int _price;

        NUserData.LabItemsData item = _dataobj.GetLabItem(id_);
        _lvl = item.level;

        Debug.Log("opening "+id_+", level: "+_lvl);
        // The level read after the optional add is raised by one and written back.
        _lvl ++;

        _dataobj.SetLabItem(id_, _lvl);
        AddQuestProgress (QuestsData.QUEST_TYPE.RESEARCH_SKILLS, 1, LabData.GetItemIntId(id_));
        _dataobj.SaveUser();
        AddAchiveState("labGot",1);


        //flurry
        NUserData.LabItemsData item_sec = _dataobj.GetLabItem(id_);
        // The record is read again after the increment, so the logged price is the price of the
        // new level.
        _price = LabData.GetPrice(id_,item_sec.level);
        string event_name = ("BUY_LABITEM_" +id_);
        Dictionary<string, string> parameters_ = new Dictionary<string, string>();
        parameters_.Add("price", _price.ToString());
        FlurryAndroid.logEvent(event_name, parameters_);

    }    

    /// <summary>
    /// Refunds the stars spent on research and charges three times that in crystals; the refund
    /// must be computed before lab_items is cleared, or both would be zero. The cleared lists are
    /// saved.
    /// </summary>
    public static void ResetLabItems () {
        // Going through the stars setter means the refund also counts as star progress toward
        // resource quests, and the UI is told about the change.
        stars += allSpentStars;
        crystals -= ResetLabCrystalPrice;
        _dataobj.lab_items = new List<NUserData.LabItemsData>();
        _dataobj.unlocked_lab_items = new List<string>();
        SaveUser();
    }



    private static bool NewLevelCheck (float exp_) {
        // Rebuilds the thresholds from scratch for the stored level. Level L ends at
        // 100+200+...+100·L exp, which gives 100, 300, 600 and so on. For example, at level 2 the
        // loop runs for _i = 0 and 1, ends with _cur 100, _next 300 and _i 2. Exp 301 then raises
        // the player to level 3 with +30 stars and +1 crystal, and moves the thresholds to 300 and
        // 600. Exp of exactly 300 does not level up because the comparison is strict.
        int _i = -1;
        int _save_level = _dataobj.level;
        _next_level_exp = 0;
        while ( ++_i < _save_level) {
            _cur_level_exp = _next_level_exp;
            _next_level_exp += (_i+1) * 100;
        }
        
        if (exp_ > _next_level_exp) {
            _dataobj.level ++;
            // The rewards are written straight to the record, bypassing the setters, so they add
            // no quest progress and send no UI broadcast.
            _dataobj.stars += (_i+1)*10;
            _dataobj.crystals += 1;
            
            _cur_level_exp = _next_level_exp;
            _next_level_exp += (_i+1) * 100;    

            _dataobj.SaveUser();
            return true;
        }
        return false;
    }

    public static void LoadUser () {
        _dataobj.LoadUser();
        // Recalculates the thresholds for the loaded level. This can also grant one level if the
        // loaded exp is past it.
        NewLevelCheck(_dataobj.exp);
    }

    public static void ResetUser () {
        _dataobj.ResetUser();
        // Does not call NewLevelCheck, so the cached thresholds keep their old values until the
        // next exp change or LoadUser.
        _dataobj.LoadUser();
    }

    public static void SaveUser () {
        _dataobj.SaveUser();
    }

    public static void AddPremium() {
        // Also returns when only NUserData.defPremium is set, so the bonus below is never granted
        // in that case.
        if ( IsPremium ) {
            return;
        }
        _dataobj.premium = true;
        // Added through the setters, so the bonus counts toward resource quests and updates the
        // money UI.
        stars += 50;
        crystals += 500;
        UIRoot.Broadcast("onPremiumBought");
        LocationMapManager.onPremiumBought();           
        AddAchiveState ("buyPremium", 1);
        SaveUser();
    }
    public static bool IsPremium {
        get {return _dataobj.premium || NUserData.defPremium;}
    }

    public static void CheckEnableSkills () {
        // Premium players get one charge of each of these three skills whenever they have none of
        // it.
        if (!IsPremium) return;
        if (!HasActiveSkill(SkillLevel.Type.BOOST_UNIT)) {AddSkillToStorage(SkillLevel.Type.BOOST_UNIT, 1);}
        if (!HasActiveSkill(SkillLevel.Type.BOOST_PRODUCTION)) {AddSkillToStorage(SkillLevel.Type.BOOST_PRODUCTION, 1);}
        if (!HasActiveSkill(SkillLevel.Type.TOWER_GOD_MODE)) {AddSkillToStorage(SkillLevel.Type.TOWER_GOD_MODE, 1);}
    }

    public static void AddSkillToStorage (SkillLevel.Type skill_type, int count) {
        // Creates an empty record first so that the count can be added to it.
        if (!_dataobj.HasSkillItem(skill_type) ) {
            _dataobj.AddSkillItem(skill_type, 0);
        }
        _dataobj.AddCountSkillItem(skill_type, count);    
        _dataobj.SaveUser();
    }

    public static void UseSkill (SkillLevel.Type skill_type) {
        // A skill without a record is ignored and nothing is saved.
        if (!_dataobj.HasSkillItem(skill_type) ) {
            return;
        }
        _dataobj.AddCountSkillItem(skill_type, -1);
        _dataobj.SaveUser();
    }

    public static bool HasActiveSkill (SkillLevel.Type skill_type) {
        NUserData.SkillsData skill = _dataobj.GetSkillItem(skill_type);

        return (skill.count > 0);
    }

    public static bool HasAnySkill {
        get {
            return (
                0 < GetSkillCount (SkillLevel.Type.BOOST_PRODUCTION)
                || 0 < GetSkillCount (SkillLevel.Type.TOWER_GOD_MODE)
                || 0 < GetSkillCount (SkillLevel.Type.BOOST_UNIT)
            );
        }
    }

    public static int GetSkillCount (SkillLevel.Type skill_type) {
        // Any count that is not positive is reported as 0.
        if (HasActiveSkill(skill_type)) {
            return _dataobj.GetSkillItem(skill_type).count;
        } 
        return 0;
    }
    //upgrades
    public static float GetCoef (string id_) {
        return _gcb.GetCoef(id_);
    }



    //tutorials and movies
    public static void AddTutorialComplete (int level) {
        // Each level is added once. The save happens either way.
        if (!_dataobj.HasTutorial(level)) {
            _dataobj.tutorial.Add(level);
        }
        _dataobj.SaveUser();
    }

    public static void AddMovieComplete (int level) {
        if (!_dataobj.HasMovie(level)) {
            _dataobj.movie.Add(level);
        }
        _dataobj.SaveUser();
    }
    public static bool IsMovieComplete (int level) {
        return ( _dataobj.HasMovie(level) );
    }

    //achievement
    public static void AddAchiveState (string id_, int _progress) {
        int _curProgress = 0;
        // For a new record, _curProgress stays 0, so _curProgress+_progress below is still the
        // full total.
        if (!_dataobj.HasAchieve(id_)) {
            _dataobj.AddAchieve(id_, _progress);
        } else {
            _curProgress = _dataobj.GetAchieve(id_).progress;
            _dataobj.SetAchieve(id_, _curProgress + _progress);
        }

        int _curLevel = _dataobj.GetAchieve(id_).level;
        int _maxLevel = AchieveData.getMaxLevel(id_);
        int _neededProgress = AchieveData.GetProgress (id_, _curLevel+1);
        // Only shows the window and never raises the level. For example, with stored progress 4,
        // adding 1 and 5 needed for the next level, the window opens if the achievement is below
        // its max level and not yet marked as showed.
        if (_curProgress+_progress >= _neededProgress && _curLevel < _maxLevel) {
            if (!_dataobj.GetAchieve(id_).showed) {
                AchieveWindow.instance.showAchievement (id_, _curLevel+1);
            }
        }

        SaveUser();
    }    
    public static int CountNotSclickedAchieves () {
        int _count = 0;
        for (int i = 0; i < _dataobj.achives_state.Count; i++) {
            NUserData.AchievsData achieve = _dataobj.achives_state[i];
            int _curLevel = achieve.level;
            int _maxLevel = AchieveData.getMaxLevel(achieve.id);
            int _curPorgress = achieve.progress;
            int _neededProgress = AchieveData.GetProgress (achieve.id, _curLevel+1);
            // Counts achievements that have reached the next level's requirement but are still
            // below their max level.
            if (_curLevel < _maxLevel && _curPorgress >= _neededProgress) {
                _count++;
            }
        }
        
        return _count;
    }
    public static NUserData.AchievsData GetAchieve (string id) {
        return _dataobj.GetAchieve(id);
    }
    public static void SetAchieve (string id, int _progress = 0, int _level = 0) {
        _dataobj.SetAchieve (id, _progress, _level);
        SaveUser();
    }
    public static void SetAchieveShowed (string id) {
        NUserData.AchievsData achieveInstance = _dataobj.GetAchieve(id);
        
        _dataobj.SetAchieveShowed(id);
        SaveUser();
    }

    
    public static int allAchievedStars {
        get {
            int _count = 0;
            for (int i = 0; i < _dataobj.level_modes.Count; i++) {
                // Sums the stars recorded for every level mode.
                _count += _dataobj.level_modes[i].stars_count;
            }
            return _count;
        }
    }
    public static int allSpentStars {
        get {
            int _count = 0;
            for (int i = 0; i < _dataobj.lab_items.Count; i ++) {
                NUserData.LabItemsData item_ = _dataobj.lab_items[i];
                // Adds the price of every level the item has reached. For example, an item at
                // level 3 adds the prices for levels 1, 2 and 3.
                for (int ii = 0; ii < item_.level; ii++) {
                    _count += LabData.GetPrice(item_.id, ii+1);
                }
            }
            return _count;
        }
    }
    public static int ResetLabCrystalPrice {
        get {
            // For example, 40 spent stars give a price of 120 crystals.
            float _res = (allSpentStars*3);
            return (int)Math.Floor(_res);
        }
    }
    public static int allBoughtStars {
        get {
            // Current stars minus the stars earned in levels plus the stars spent on research. For
            // example, 50 - 30 + 20 = 40. Convert.ToInt32 rounds the float to the nearest integer.
            int _count = Convert.ToInt32(stars) - allAchievedStars + allSpentStars;
            return  _count;
        }
    }

    //level modes methods
    public static bool HasCompletedAllModes (int level) {
        // Level 56 is always reported as not completed.
        if (level == 56) return false;

        Level level__ = LocationMapManager.GetLevel(level);
        if (level__ == null) {
            Debug.Log("level "+level+" is NULL");
            return false;
        }
        // Every mode needs at least one star. A level whose modes array is empty counts as
        // completed.
        for (int i = 0; i < level__.modes.Length; i++) {
            Debug.Log("level "+level+"mode "+level__.modes[i]+ " comple: "+IsLevelModeFinished(level, level__.modes[i]));
            if (!IsLevelModeFinished(level, level__.modes[i])) {
                return false;
            }
        }
        return true;
    }

    public static void AddLevelModeFinished (int level_number, Level.LevelMode mode, int stars_num) {
        // The all-modes reward is checked when this mode is recorded for the first time or when a
        // default replay may first reach three stars, so other replays cannot grant it again.
        bool needAddStuffReward = false;
        if (!_dataobj.HasLevelModesData(level_number, mode)) {
            _dataobj.AddLevelModesData(level_number, mode);
            needAddStuffReward = true;
        } else if (mode == Level.LevelMode.DEFAULT && GetLevelModeStarsNumber(level_number, mode) < 3) {
            needAddStuffReward = true;
        }

        // Recorded after the check above, so that check saw the star count from before this run.
        _dataobj.AddLevelModeStarsData(level_number, mode, stars_num);

        if (needAddStuffReward) {
            Debug.Log("level "+level_number+
                      " completed: "+HasCompletedAllModes (level_number)+
                      ", def stars: "+GetLevelModeStarsNumber(level_number, Level.LevelMode.DEFAULT));
            // The reward needs all modes finished and exactly 3 stars in the default mode after
            // this run's stars are recorded.
            if (HasCompletedAllModes (level_number)
                && GetLevelModeStarsNumber(level_number, Level.LevelMode.DEFAULT) == 3
                ) {
                AddAchiveState("allComplete", 1);
                UserDataStorage.Level_With_Modes_Reward = level_number;
            }
        }

        _dataobj.SaveUser();
    }

    public static bool IsLevelModeFinished(int level_number, Level.LevelMode mode) {
        if(!_dataobj.HasLevelModesData(level_number, mode)) {
            return false;
        }
        // A mode counts as finished only with at least one star.
        return _dataobj.GetLevelModeStarsData(level_number, mode).stars_count > 0;
    }

    public static int GetLevelModeStarsNumber(int level_number, Level.LevelMode mode) {
        if(!_dataobj.HasLevelModesData(level_number, mode)) {
            return 0;
        }
        return _dataobj.GetLevelModeStarsData(level_number, mode).stars_count;
    }

    public static int GetStarsSumForLevel(int level_number, Level.LevelMode[] modes) {
        int count = 0;
        foreach (Level.LevelMode mode in modes) {
            // Modes with no record add 0.
            count += GetLevelModeStarsNumber(level_number, mode);
        }

        return count;
    }

    public static List<NUserData.LevelCompleteData> AllCompletedLevels {
        // Reads the cached field, which is only set after _dataobj has been read at least once.
        get { return dataobj.level_completed;}
    }

    //level complete methodc
    public static void AddLevelCompleted (int level_number) {
        if (!_dataobj.IsLevelComplete(level_number)) {
            // The record is created only on the first completion, and only then is
            // Just_Completed_Level updated.
            _dataobj.AddLevelComplete(level_number, 0);
            Just_Completed_Level = level_number;
        }
        _dataobj.SetLevelComplete(level_number, 1);
        _dataobj.SaveUser();
    }

    public static int GetLevelCompeleNumber(int level_number) {
        // Returns 0 for a level that has never been completed.
        if (!_dataobj.IsLevelComplete(level_number)) {
            return 0;
        }
        return _dataobj.GetLevelComplete(level_number).count;
    }

    //activated items
    public static int TotalActiveLabItemsPrice {
        get {
            int _count = 0;
            for (int i = 0; i < _dataobj.active_lab_items.Count; i++ ) {
                NUserData.LabItemsData _item = _dataobj.active_lab_items[i];
                // Each chosen item is priced at its own chosen level.
                _count += LabData.GetActivatePrice(_item.id, _item.level);
            }
            return _count;
        }
    }

    public static void applyChosenActiveLabItems () {
        // The price is read before resetActiveItems clears the list. Charging through the setter
        // also updates the money UI.
        crystals -= TotalActiveLabItemsPrice;
        Debug.Log("active_lab_items: "+_dataobj.active_lab_items.Count);
        AddAchiveState ("talentsUse", _dataobj.active_lab_items.Count);

        for (int i = 0; i < _dataobj.active_lab_items.Count; i++ ) {
            NUserData.LabItemsData _item = _dataobj.active_lab_items[i];
            AddQuestProgress (QuestsData.QUEST_TYPE.ACTIVATE_SKILLS, 1, LabData.GetItemIntId(_item.id));
            // The item is added to the first group, in list order, that contains it. An item in no
            // group gets string.Empty and is skipped.
            string _groupId = GetGroupByskillId(_item.id);
            Debug.Log("item: "+_item.id+", group_id: " + _groupId);
            if (_groupId != string.Empty) {
                NUserData.LabItemGroupData _group_instance = GetLabGroup(_groupId);
                // This value is only logged and does not affect the count that is stored.
                int _next_max = LabGroupData.AllActivateForLevel(_groupId, _group_instance.level + 1);
                int _active_count = GetLabGroup(_groupId).activated_count+1;
                Debug.Log(_groupId+" for next level: "+_next_max+", real: "+ _active_count);
                SetGroupActivatedCount(_groupId, _active_count);
            }
        }
        // Clears the chosen items and also the skill_items list, then saves.
        resetActiveItems();
        
    }

    public static string GetGroupByskillId (string skill_id) {
        for (int i = 0; i < _dataobj.lab_item_groups.Count; i++) {
            if (LabGroupData.HasLabItemId(_dataobj.lab_item_groups[i].group_id, skill_id)) {
                return _dataobj.lab_item_groups[i].group_id;
            }
        }
        return string.Empty;
    }

    public static List<NUserData.LabItemsData> AllActiveLabItems {
        get {
            return _dataobj.active_lab_items;
        }
    }

    public static bool HasActiveLabItem (string id) {
        NUserData.LabItemsData _item =  _dataobj.getActiveLabItem(id);
        // True when the item that getActiveLabItem returns is found in active_lab_items.
        return (_dataobj.active_lab_items.IndexOf(_item)>-1);
    }

    public static NUserData.LabItemsData GetActiveLabItem (string id) {
        return _dataobj.getActiveLabItem(id);
    }
    public static void resetActiveItems () {
        _dataobj.active_lab_items = new List<NUserData.LabItemsData>();
        _dataobj.skill_items = new List<NUserData.SkillsData>();
        _dataobj.SaveUser();
    }

    public static void AddActiveLabItem (string id, int level) {
        // Adding and removing chosen items does not save. resetActiveItems and
        // applyChosenActiveLabItems do.
        _dataobj.addActiveLabItem(id, level);
    }

    public static void RemoveActiveLabItem (string id) {
        _dataobj.removeActiveLabItem(id);
    }

    public static float GetActiveItemBonus (string id) {
        NUserData.LabItemsData _item = _dataobj.getActiveLabItem(id);
        float _res = 0;
        // A chosen item with a level above 0 uses its own value.
        if (_item.level > 0) {
            _res = LabData.getValueByIdProcent(_item.id, _item.level);
        } else if (CurrentLevelData.current.level_number == 56) {
            int _cur_level = 0;
            switch(id) {
                case "spMele":
                    _cur_level = 1;
                    break;
                case "spAir":
                    _cur_level = 1;
                    break;
                case "spSho":
                    _cur_level = 1;
                    break;

                case "critMele":
                    _cur_level = 3;
                    break;
                case "critAir":
                    _cur_level = 3;
                    break;
                case "critSho":
                    _cur_level = 3;
                    break;


                case "critdefMele":
                    _cur_level = 3;
                    break;
                case "critdefAir":
                    _cur_level = 3;
                    break;
                case "critdefSho":
                    _cur_level = 3;
                    break;
            }
            if (_cur_level > 0) {
                _res = LabData.getValueByIdProcent(id, _cur_level);
            }    
        }
        return _res;
    }

    public static float GetPassiveItemBonus (string id) {
        // Uses the researched level of the item, not the chosen one.
        NUserData.LabItemsData _item = _dataobj.GetLabItem(id);
        float _res = 0;
        if (_item.level > 0) {
            _res = LabData.GetPassiveValueByIdProcent(_item.id, _item.level);
        }
        return _res;
    }

    //opened islands
    public static bool isIslandOpened (int island_id) {
        // An island is open when its id is in the unlocked list.
        return (_dataobj.unlocked_islands.IndexOf(island_id) > -1);
    }

    public static void addUnlockedIsland (int island_id){
        if (!isIslandOpened (island_id)){
            _dataobj.unlocked_islands.Add(island_id);
            // Paying through the stars setter lowers stars, so the gain is clamped to 0 and no
            // quest progress is added. The UI is still updated.
            stars -= LockedIslandData.GetPrice(island_id);
          //flurry
            string event_name = ("UNLOCK_ISLAND_" +island_id);
            Dictionary<string, string> parameters_ = new Dictionary<string, string>();
            // Logs the star total after the price has been paid.
            parameters_.Add("total stars", stars.ToString());
            FlurryAndroid.logEvent(event_name, parameters_);
        }
        // Saves even when the island was already open and nothing changed.
        SaveUser();
    }
    //Quests
    public static List<NUserData.QuestItemData> UserQuests {
        // Quests are initialised lazily on first read.
        get {
            if (_dataobj.user_quests.Count == 0) {
                _dataobj.InitQuests();
            }
            return _dataobj.user_quests;
        }       
    }    

    public static NUserData.QuestItemData GetQuest (int id) {
        return _dataobj.GetQuest(id);
    }

    public static void AddQuestProgress(QuestsData.QUEST_TYPE quest_type, int progress, int val_2 = 0, int val_3 = 0) {
        for (int i = 0; i<UserQuests.Count; i++) {
            NUserData.QuestItemData _quest_data = UserQuests[i];
            // A quest matches when it has this type and is not completed. Its second and third
            // required values must each equal the given values or be 0, which matches anything.
            if (QuestsData.GetType(_quest_data.quest_id) == quest_type) {
                int val_1 = QuestsData.GetValue_1(_quest_data.quest_id);
                int val_2_neded = QuestsData.GetValue_2(_quest_data.quest_id);
                int val_3_needed = QuestsData.GetValue_3(_quest_data.quest_id);
                bool stats_equal = (!_quest_data.completed
                                    && (val_2 == val_2_neded || val_2_neded == 0)
                                    && (val_3 == val_3_needed || val_3_needed == 0));

                if (stats_equal) {
                    // Progress is capped at the target, so completion triggers exactly when the
                    // cap is reached. For example, target 100, progress 90, +25 gives 100 and
                    // completes the quest. Later calls skip it because it is completed.
                    _quest_data.progress = Math.Min(_quest_data.progress+progress, val_1);
                    if (_quest_data.progress == val_1) {
                        Debug.Log("QUEST "+_quest_data.quest_id+" IS COMPLETED");
                        AddQuestCompleted(_quest_data.quest_id);                
                    }
                }
            }
        }

        // Saves once after all quests are updated. Each completion has already saved on its own.
        SaveUser();
    }           

    public static void AddQuestCompleted (int quest_id) {
        NUserData.QuestItemData _quest_data =  GetQuest(quest_id);
        // Marks the record returned by GetQuest as completed.
        _quest_data.completed = true;
        Debug.LogWarning("QUEST COMPLETED: "+quest_id);
        SaveUser();
    }    

    public static void AddFreeRewardClicked(string reward_name) {
        // Reads the cached field, which is only set after _dataobj has been read at least once.
        dataobj.AddFreeRewardClicked(reward_name);
        SaveUser();
    }



    public static bool HasClickedFreeReward(string reward_name) {
        return dataobj.HasClickedFreeReward(reward_name);
    }

    public static void SetSound (bool on) {
        // Stored as 1 or 0. GetSound and GetMusic report true only for 1.
        _dataobj.sound_on = (on ? 1 : 0);
        _dataobj.SaveUser();

    }

    public static void SetMusic (bool on) {
        _dataobj.music_on = (on ? 1 : 0);
        _dataobj.SaveUser();

    }

    public static bool GetSound () {
        return (_dataobj.sound_on == 1);
    }

    public static bool GetMusic () {
        return (_dataobj.music_on == 1);
    }
}
