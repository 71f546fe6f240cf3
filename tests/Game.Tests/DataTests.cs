/*
 * Checks the game's static table readers against fixed values from the loaded tables, and the
 * player profile behind UserDataStorage as it is changed, saved and read back. Restart clears the
 * NUserData singleton through reflection, so the next access rebuilds the profile from the save
 * file. A value that still reads the same after Restart therefore had to be written to the save,
 * not just held in memory. Child and BuildAchieveWindow put together scene objects whose child
 * names the game components look up, then step the host one frame so their startup code runs
 * before a test acts.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// The tables through XMLHelper and their readers, and the player's progress in NUserData
/// behind UserDataStorage, saved and read back after a restart.
/// </summary>
public class DataTests : TestBase
{
    /// <summary>Answers initMoneyPanel, which UserDataStorage broadcasts after a currency change.</summary>
    public class MoneyPanel : MonoBehaviour
    {
        /// <summary>
        /// Counts how many broadcasts reached this panel; the currency test expects one per setter
        /// call.
        /// </summary>
        public int calls;
        /// <summary>
        /// Found by name when the message is sent, so it can stay private, but its name must match
        /// the message string exactly.
        /// </summary>
        void initMoneyPanel() { calls++; }
    }

    // A restart: the next access builds the profile again from the save file.
    static void Restart()
    {
        // Both arguments are null because the field is static. If the field is renamed, GetField
        // returns null and this line throws NullReferenceException.
        typeof(NUserData).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
    }

    static GameObject Child(GameObject parent, string name)
    {
        var go = new GameObject(name);
        // Parenting makes the object a direct child, so the game code's lookups by child name find
        // it.
        go.transform.parent = parent.transform;
        return go;
    }

    static AchieveWindow BuildAchieveWindow()
    {
        var go = new GameObject("AchieveWindow");
        // The labels and sprites are named as the window's lookups expect; a mismatch leaves Label
        // and FindChild returning null.
        foreach (string n in new[] { "titleTF", "textTF", "rewardTF" })
            Child(go, n).AddComponent<UILabel>();
        foreach (string n in new[] { "iconSpr", "crystalSpr", "starSpr" })
            Child(go, n).AddComponent<UISprite>();
        // BtnClose gets no component; it only has to exist among the children.
        Child(go, "BtnClose");
        // The window is added after all its children exist, and the one step below runs its
        // startup. Among other things, that startup sets AchieveWindow.instance.
        var window = go.AddComponent<AchieveWindow>();
        Host.Step(0.02f);
        return window;
    }

    static void Near(double expected, float actual)
    {
        // The float is widened to double and both sides are rounded to 3 decimals. So 29.99998f
        // passes against 30, which exact float equality would reject.
        Assert.Equal(expected, actual, 3);
    }

    static UILabel Label(AchieveWindow w, string name)
    {
        // FindChild is given a bare name here, so it searches only the window's direct children.
        return w.transform.FindChild(name).GetComponent<UILabel>();
    }

    // The tables answer their readers, with the localized texts they name.
    [Fact]
    public void TablesAnswerTheirReaders()
    {
        // The fourth argument is the finishing time. Level 32's default row allows 70 s for the
        // first tier (see the next line), and 65 falls within it, so the result is three stars.
        Assert.Equal(3, LevelData.GetStarsByLevelMode(32, Level.LevelMode.DEFAULT, 0, 65));
        Assert.Equal(70f, LevelData.GetTimeByLevelMode(32, Level.LevelMode.DEFAULT));
        Assert.Equal(65, LevelData.GetColonizationStartTimeByLevel(32));
        Assert.Equal(10, LevelData.GetColonAddTimeByLevel(32));
        Assert.Equal(0.5f, ConstantsData.UnitsPart);
        Assert.Equal(5f, ConstantsData.CrystalRewardMult);
        Assert.Equal("Your infantry move 20% faster.", LabData.GetSkillDescr("spMele", 2));
        Assert.Equal("Speed", LabData.GetSkillTitle("spAir"));
        Assert.Equal(25, LabData.GetPrice("spMele", 2));
        Assert.Equal(4, LabData.GetActivatePrice("genSho", 2));
        Assert.Equal("Air force", LabGroupData.GetTitle("group_air"));
        Assert.Equal("critAir", LabGroupData.GetLabItemId("group_air", 3));
        Assert.True(LabGroupData.HasLabItemId("group_meletow", "angMele"));
        Assert.Equal(33, LabGroupData.GetLockLevel("group_air"));
        Assert.Equal(5, LabGroupData.AllActivateForLevel("group_air", 3));
        Assert.Equal("Warlord", AchieveData.GetAchieveTitle("levComplete", 2));
        Assert.Equal("Capture 6 levels.", AchieveData.GetAchieveDescr("levComplete", 2));
        Assert.Equal(UserDataStorage.MoneyType.STARS, AchieveData.GetRewardType("levComplete", 3));
        Assert.Equal("Collect 100 resources.", QuestsData.GetQuestDescription(8));
        Assert.Equal(QuestsData.QUEST_TYPE.COLLECT_RESOURCE, QuestsData.GetType(19));
        Assert.Equal("Misty Isle", LockedIslandData.GetName(1));
        Assert.Equal(20, LockedIslandData.GetPrice(1));
        Assert.Equal(10, RewardData.getRewardValueByName("facebook_post"));
        Assert.Equal("star", RewardData.getMoneyTypeByName("twitter"));
        Assert.Equal(300, BankData.getGameMoneyById("crystals_2"));
        Assert.Equal(4.99f, BankData.getRealMoneyById("stars_2"));
        Assert.Equal("crystals_1", BankData.getPurchaseNameById("crystals_1"));
        Assert.Equal("press_mode_chess", IconModeData.GetPressedName(Level.LevelMode.CHESS));
        // GetKey builds a localization key from the mode and a field name; Localization turns that
        // key into the shown text.
        Assert.Equal("Chess", Localization.instance.Get(IconModeData.GetKey(Level.LevelMode.CHESS, "title")));
        Assert.Equal("Level 1: Green Valley", Localization.instance.Get("#location_window_text_1_level_31"));
    }

    [Fact]
    public void StarsFollowTheTimeForEachStarCount()
    {
        // A row with both times 0 gives its stars whatever the time.
        Assert.True(LevelData.HasDefaultStars(31, Level.LevelMode.DEFAULT));
        // Even 999 s earns the row's stars, because zero times put no limit on them.
        Assert.Equal(3, LevelData.GetStarsByLevelMode(31, Level.LevelMode.DEFAULT, 0, 999));
        Assert.Equal(3, LevelData.GetStarsByLevelMode(35, Level.LevelMode.PAZZLE, 0, 999));
        // Three stars: within time_1, within time_3, slower.
        Assert.Equal(3, LevelData.GetStarsByLevelMode(32, Level.LevelMode.DEFAULT, 0, 70));
        // 140 still gives two stars and 141 gives one, so a time exactly equal to the limit counts
        // as within it.
        Assert.Equal(2, LevelData.GetStarsByLevelMode(32, Level.LevelMode.DEFAULT, 0, 140));
        Assert.Equal(1, LevelData.GetStarsByLevelMode(32, Level.LevelMode.DEFAULT, 0, 141));
        // Two stars: within the shorter time or slower.
        Assert.Equal(2, LevelData.GetStarsByLevelMode(33, Level.LevelMode.CHESS, 0, 110));
        // Level 33's chess row has one limit, 110 s, and it is inclusive in the same way.
        Assert.Equal(1, LevelData.GetStarsByLevelMode(33, Level.LevelMode.CHESS, 0, 111));
        // One star whatever the time.
        Assert.Equal(1, LevelData.GetStarsByLevelMode(34, Level.LevelMode.HELL, 0, 10));
        // Colonization always gives three.
        Assert.Equal(3, LevelData.GetStarsByLevelMode(34, Level.LevelMode.COLONIZATION, 0, 9999));
        // The sum covers the best star count of each listed mode for level 40.
        Assert.Equal(6, LevelData.MaxStarSumForLevel(40, new[] { Level.LevelMode.DEFAULT, Level.LevelMode.HELL, Level.LevelMode.CHESS }));
        // A level the table lacks gives nothing.
        Assert.Equal(0, LevelData.GetStarsByLevelMode(99, Level.LevelMode.DEFAULT, 0, 10));
        // An unknown level gives 0, but a known level with no row for the asked mode throws, so
        // callers must only pass modes that the level has.
        Assert.Throws<KeyNotFoundException>(() => LevelData.GetStarsByLevelMode(31, Level.LevelMode.STAY_ALIVE, 0, 10));
    }

    [Fact]
    public void LevelsAreClampedToTheMaxLevelAndPremiumReadsMaxPremium()
    {
        Assert.Equal(3, LabData.getMaxLevel("spMele"));
        // Level 9 is clamped to the maximum of 3, so it reads the third tier's price of 50. The
        // same call reads tier 4 (100) once premium raises the maximum to 4.
        Assert.Equal(50, LabData.GetPrice("spMele", 9));
        // attAir level 4 is clamped down to its last tier in the same way.
        Near(30, LabData.GetValueById("attAir", 4));
        // A premium preview reads the fourth tier without the clamp.
        Near(15, LabData.GetPassiveValueById("spMele", 4));
        Near(20, LabData.GetPassiveValueById("spMele", 4, true));
        Assert.Equal(10, AchieveData.GetReward("postFacebook", 3));
        // Achievement levels past the table clamp as well, so level 7 reads the last row's target
        // of 12.
        Assert.Equal(12, AchieveData.GetProgress("levComplete", 7));

        // This is a static flag, so every reader called after this line sees the premium maximum,
        // the premium prices and the _gold purchase names.
        NUserData.defPremium = true;
        Assert.Equal(4, LabData.getMaxLevel("spMele"));
        Assert.Equal(100, LabData.GetPrice("spMele", 9));
        Assert.Equal("crystals_1_gold", BankData.getPurchaseNameById("crystals_1"));
    }

    [Fact]
    public void PercentValuesAreShownTimesHundred()
    {
        Assert.True(LabData.IsProcent("critSho"));
        // The table stores 0.1. GetValueById shows it times 100, as 10, and the passive value of 4
        // on the next lines is shown the same way.
        Assert.Equal(0.1f, LabData.getValueByIdProcent("critSho", 2));
        Near(10, LabData.GetValueById("critSho", 2));
        Near(4, LabData.GetPassiveValueById("critSho", 2));
        // Unit counts are not percentages.
        Assert.False(LabData.IsProcent("unitStart"));
        // unitStart is not a percentage, so its value is shown as stored, with no times-100
        // scaling.
        Assert.Equal(4f, LabData.GetValueById("unitStart", 2));
    }

    [Fact]
    public void UnknownIdsGiveTheFallbacks()
    {
        Assert.Equal(0, LabData.getMaxLevel("nope"));
        Assert.Equal(0f, LabData.GetValueById("nope", 2));
        Assert.Equal(0f, LabData.GetPassiveValueByIdProcent("nope", 2));
        Assert.False(LabData.IsProcent("nope"));
        Assert.Equal(string.Empty, LabData.GetKey("nope", "title"));
        // Most readers fall back to 0 or an empty string, but not all: GetItemIntId and
        // AchieveData.getMaxLevel give 1, and the Tequila purchase id gives -1.
        Assert.Equal(1, LabData.GetItemIntId("nope"));
        Assert.Equal(1, AchieveData.getMaxLevel("nope"));
        Assert.Equal(0, AchieveData.GetReward("nope", 1));
        Assert.Equal(0f, BankData.getRealMoneyById("nope"));
        Assert.Equal(0, BankData.getGameMoneyById("nope"));
        Assert.Equal(-1, BankData.getPurchaseIDForTequila("nope"));
        Assert.Equal(string.Empty, BankData.getMoneyNameById("nope"));
        // An unknown mode still gets the "press_" prefix, with nothing after it.
        Assert.Equal("press_", IconModeData.GetPressedName((Level.LevelMode)99));
        Assert.Equal(string.Empty, IconModeData.GetKey((Level.LevelMode)99, "title"));
        Assert.Equal(string.Empty, LockedIslandData.GetName(9));
        Assert.Equal(0, LockedIslandData.GetPrice(9));
        Assert.Equal(0, RewardData.getRewardValueByName("nope"));
        Assert.Equal(string.Empty, RewardData.getMoneyTypeByName("nope"));
        Assert.Equal(0, LabGroupData.GetNumForLevel("group_air", 9));
        // Unlike the other readers, ConstantsData has no fallback, so a missing constant throws.
        Assert.Throws<KeyNotFoundException>(() => ConstantsData.GetValue("nope"));
    }

    [Fact]
    public void QuestChainsAndEnumerations()
    {
        // Quest 1 leads to quest 12; the empty list on the next line marks quest 12 as the end of
        // its chain.
        Assert.Equal(new[] { 12 }, QuestsData.GetNextQuestsId(1));
        Assert.Empty(QuestsData.GetNextQuestsId(12));
        List<int> ids = QuestsData.AllQuestIDs();
        Assert.Equal(22, ids.Count);
        // Putting the ids into a set shows that none of the 22 repeats.
        Assert.Equal(ids.Count, new HashSet<int>(ids).Count);
        // The store lists leave the last row (the premium account) out.
        string[] apple = BankData.getPurchaseNamesApple();
        Assert.Equal(5, apple.Length);
        // Each Apple name is the table's purchase name with an "ios." prefix; there are five
        // because the premium row is left out.
        Assert.Equal("ios.stars_2", apple[4]);
        // The Amazon list uses an "amz." prefix, and its first entry carries the _gold form of the
        // name.
        Assert.Equal("amz.crystals_1_gold", BankData.getPurchaseNamesAmazon()[0]);
    }

    // Currencies, experience, quests and flags are kept, and read the same after a restart.
    [Fact]
    public void ProgressIsSavedAndSurvivesARestart()
    {
        UserDataStorage.stars = 40;
        UserDataStorage.crystals = 7;
        UserDataStorage.exp = 50;
        UserDataStorage.CompletedZeroLevel = true;
        UserDataStorage.SetSound(false);
        // Reading exp keeps what is not saved yet.
        UserDataStorage.LevelsCaptured.Add(31);
        Assert.Equal(50f, UserDataStorage.exp);
        // The added capture is seen at once, through the in-memory list.
        Assert.True(UserDataStorage.IsLevelCaptured(31));
        Restart();
        Assert.Equal(40f, UserDataStorage.stars);
        Assert.Equal(7f, UserDataStorage.crystals);
        Assert.Equal(50f, UserDataStorage.exp);
        // 50 experience is below the first level-up, which needs more than 100 (see the experience
        // test), so the level stays 1.
        Assert.Equal(1, UserDataStorage.lvl);
        Assert.True(UserDataStorage.CompletedZeroLevel);
        Assert.False(UserDataStorage.GetSound());
        // Music was never changed, so it reads its default of on after the restart.
        Assert.True(UserDataStorage.GetMusic());
    }

    [Fact]
    public void CurrencySettersSaveBroadcastAndCountTowardTheCollectQuest()
    {
        var root = new GameObject("UI Root");
        // The panel goes under an object carrying UIRoot, where the currency broadcast is expected
        // to find it.
        root.AddComponent<UIRoot>();
        var panel = Child(root, "MoneyPanel").AddComponent<MoneyPanel>();
        Host.Step(0.02f);
        // The new profile starts with 11 quests, one for each chain start.
        Assert.Equal(11, UserDataStorage.UserQuests.Count);

        UserDataStorage.stars = 40;
        UserDataStorage.crystals = 30;
        // Two setter calls give two broadcasts.
        Assert.Equal(2, panel.calls);
        // A separate NUserData that loads the save file directly shows that the setters wrote
        // through to disk.
        var saved = new NUserData();
        saved.LoadUser();
        Assert.Equal(40f, saved.stars);
        Assert.Equal(30f, saved.crystals);
        // Each setter adds the amount gained, spending adds nothing; the quest stops at its value_1 and completes.
        Assert.Equal(70, UserDataStorage.GetQuest(8).progress);
        UserDataStorage.crystals = 10;
        // Crystals drop from 30 to 10, which counts nothing; stars rise from 40 to 45, which adds
        // 5 and gives 75.
        UserDataStorage.stars = 45;
        Assert.Equal(75, UserDataStorage.GetQuest(8).progress);
        UserDataStorage.stars = 80;
        // Stars rise from 45 to 80, a gain of 35 that would give 110, so progress is held at the
        // quest's target of 100.
        Assert.Equal(100, UserDataStorage.GetQuest(8).progress);
        Assert.True(UserDataStorage.GetQuest(8).completed);
    }

    [Fact]
    public void ExperiencePastTheThresholdRaisesTheLevelOnce()
    {
        UserDataStorage.exp = 100;
        // 100 experience does not level up, so the threshold has to be passed, not just met.
        Assert.Equal(1, UserDataStorage.lvl);
        UserDataStorage.exp = 150;
        Assert.Equal(2, UserDataStorage.lvl);
        // Reaching level 2 pays its reward of 20 stars and 1 crystal on top of the zero balances.
        Assert.Equal(20f, UserDataStorage.stars);
        Assert.Equal(1f, UserDataStorage.crystals);
        Assert.Equal(0.25f, UserDataStorage.GetExpBarPercent());
        // Far past several thresholds, still one level a call.
        UserDataStorage.exp = 5000;
        // Only one level per assignment: 5000 takes the player from level 2 to 3 and pays 30 more
        // stars and 1 more crystal, for totals of 50 and 2.
        Assert.Equal(3, UserDataStorage.lvl);
        Assert.Equal(50f, UserDataStorage.stars);
        Assert.Equal(2f, UserDataStorage.crystals);
        Restart();
        Assert.Equal(3, UserDataStorage.lvl);
    }

    [Fact]
    public void ReachingAnAchievementLevelShowsItOnce()
    {
        AchieveWindow window = BuildAchieveWindow();
        Assert.Same(window, AchieveWindow.instance);

        UserDataStorage.AddAchiveState("levComplete", 2);
        // Progress 2 is below the first level's target of 3, so nothing is shown yet.
        Assert.False(window.isShown);

        // Progress reaches 3, which meets level 1 ("Capture 3 levels."). The window shows that
        // level, and the reward is in crystals, so the crystal sprite is on and the star sprite is
        // off.
        UserDataStorage.AddAchiveState("levComplete", 1);
        Assert.True(window.isShown);
        Assert.Equal("Conqueror", Label(window, "titleTF").text);
        Assert.Equal("Capture 3 levels.", Label(window, "textTF").text);
        Assert.Equal("+5", Label(window, "rewardTF").text);
        Assert.Equal("ach_levels", window.transform.FindChild("iconSpr").GetComponent<UISprite>().spriteName);
        Assert.True(window.transform.FindChild("crystalSpr").GetComponent<UISprite>().enabled);
        Assert.False(window.transform.FindChild("starSpr").GetComponent<UISprite>().enabled);
        Assert.True(UserDataStorage.GetAchieve("levComplete").showed);
        Assert.Equal(3, UserDataStorage.GetAchieve("levComplete").progress);

        // Shown once; claiming the level (SetAchieve with a level) makes the next one showable.
        Label(window, "titleTF").text = "";
        // Progress goes to 4, but the level is already marked as shown, so the window is not
        // filled in again.
        UserDataStorage.AddAchiveState("levComplete", 1);
        Assert.Equal("", Label(window, "titleTF").text);
        UserDataStorage.SetAchieve("levComplete", 4, 1);
        // Progress goes to 6, which meets level 2 ("Capture 6 levels."), and that level is now
        // showable, so the title becomes Warlord.
        UserDataStorage.AddAchiveState("levComplete", 2);
        Assert.Equal("Warlord", Label(window, "titleTF").text);
        // One reached achievement level is still not clicked.
        Assert.Equal(1, UserDataStorage.CountNotSclickedAchieves());
    }

    [Fact]
    public void QuestsProgressCompleteAndMatchWithWildcards()
    {
        // This is the live list, so the Add below puts quest 17 straight into the profile.
        List<NUserData.QuestItemData> quests = UserDataStorage.UserQuests;
        // Only the first quest of each chain starts.
        Assert.Contains(quests, q => q.quest_id == 6);
        Assert.DoesNotContain(quests, q => q.quest_id == 17);
        quests.Add(new NUserData.QuestItemData { quest_id = 17 });

        // Quest 6 needs value_2 0 (any item); quest 17 needs item 1 (spMele).
        UserDataStorage.AddQuestProgress(QuestsData.QUEST_TYPE.RESEARCH_SKILLS, 1, 4);
        Assert.Equal(1, UserDataStorage.GetQuest(6).progress);
        Assert.Equal(0, UserDataStorage.GetQuest(17).progress);
        UserDataStorage.AddQuestProgress(QuestsData.QUEST_TYPE.ACTIVATE_SKILLS, 1, 1);
        // Item 5 still counts toward quest 6, because quest 6 accepts any item.
        UserDataStorage.AddQuestProgress(QuestsData.QUEST_TYPE.RESEARCH_SKILLS, 5, 1);
        Assert.Equal(2, UserDataStorage.GetQuest(6).progress);
        Assert.True(UserDataStorage.GetQuest(6).completed);
        Assert.True(UserDataStorage.GetQuest(17).completed);
        Assert.Equal(1, UserDataStorage.GetQuest(7).progress);
        Assert.False(UserDataStorage.GetQuest(7).completed);

        Restart();
        // Both completion and partial progress come back after the restart, so quest state is
        // saved with each change.
        Assert.True(UserDataStorage.GetQuest(17).completed);
        Assert.Equal(1, UserDataStorage.GetQuest(7).progress);
    }

    [Fact]
    public void UnlocksRecordsAndLabItemsAreSavedAndResetEmptiesThem()
    {
        CurrentLevelData.current = new CurrentLevelData { level_number = 31 };
        UserDataStorage.stars = 100;
        UserDataStorage.addUnlockedIsland(1);
        UserDataStorage.AddTutorialComplete(31);
        UserDataStorage.AddMovieComplete(32);
        UserDataStorage.AddLevelCompleted(31);
        UserDataStorage.AddLevelModeFinished(31, Level.LevelMode.DEFAULT, 2);
        UserDataStorage.AddLevelModeFinished(31, Level.LevelMode.DEFAULT, 1);
        UserDataStorage.LevelsCaptured = new List<int> { 31 };
        UserDataStorage.UnlockLabGroup("group_air");
        UserDataStorage.SetGroupActivatedCount("group_air", 3);
        UserDataStorage.AddSkillToStorage(SkillLevel.Type.BOOST_UNIT, 2);
        UserDataStorage.isFirstInLab = false;
        NUserData data = NUserData.GetInstance();
        data.AddLabItem("spMele", 2);
        data.UnlockLabItem("spMele");
        UserDataStorage.AddFreeRewardClicked("twitter");
        // An item not chosen for the battle reads level 0, so the passive bonus applies.
        Assert.False(UserDataStorage.HasActiveLabItem("spMele"));
        // The item is owned at level 2, which the table shows as 10%. It is not yet active for the
        // battle, so the bonus is the passive 0.1.
        Assert.Equal(0.1f, UserDataStorage.GetLabItemBonus("spMele"));
        UserDataStorage.AddActiveLabItem("spMele", 3);
        // Made active at level 3, the item gives the 0.3 bonus; spAir is not owned, so it gives 0.
        Assert.Equal(0.3f, UserDataStorage.GetLabItemBonus("spMele"));
        Assert.Equal(0f, UserDataStorage.GetLabItemBonus("spAir"));
        Assert.Equal(6, UserDataStorage.TotalActiveLabItemsPrice);

        Restart();
        // Unlocking island 1 cost its table price of 20, so the 100 stars became 80.
        Assert.Equal(80f, UserDataStorage.stars);
        // Island 0 reads as open without ever being unlocked.
        Assert.True(UserDataStorage.isIslandOpened(0));
        Assert.True(UserDataStorage.isIslandOpened(1));
        Assert.False(UserDataStorage.isIslandOpened(2));
        Assert.True(UserDataStorage.IsTutorialComplete(31));
        Assert.True(UserDataStorage.IsMovieComplete(32));
        // The level was completed once, through the single AddLevelCompleted call.
        Assert.Equal(1, UserDataStorage.GetLevelCompeleNumber(31));
        Assert.Equal(31, UserDataStorage.AllCompletedLevels[0].level_number);
        // The mode was finished with 2 stars and then with 1, and the better count, 2, is kept.
        Assert.Equal(2, UserDataStorage.GetLevelModeStarsNumber(31, Level.LevelMode.DEFAULT));
        Assert.Equal(2, UserDataStorage.allAchievedStars);
        Assert.True(UserDataStorage.IsLevelCaptured(31));
        Assert.True(UserDataStorage.IsLabGroupUnlocked("group_air"));
        Assert.False(UserDataStorage.IsLabGroupUnlocked("group_sho"));
        Assert.Equal(3, UserDataStorage.GetLabGroup("group_air").activated_count);
        Assert.Equal(2, UserDataStorage.GetSkillCount(SkillLevel.Type.BOOST_UNIT));
        Assert.Equal(0, UserDataStorage.GetSkillCount(SkillLevel.Type.TOWER_GOD_MODE));
        Assert.False(UserDataStorage.isFirstInLab);
        Assert.Equal(2, UserDataStorage.LabItemLevel("spMele"));
        Assert.True(UserDataStorage.IsLabItemUnlocked("spMele"));
        Assert.True(UserDataStorage.HasClickedFreeReward("twitter"));

        UserDataStorage.ResetUser();
        // The restart proves that ResetUser wrote its empty profile to the save file.
        Restart();
        Assert.Equal(0f, UserDataStorage.stars);
        Assert.Equal(1, UserDataStorage.lvl);
        Assert.False(UserDataStorage.isIslandOpened(1));
        Assert.False(UserDataStorage.IsTutorialComplete(31));
        Assert.Equal(0, UserDataStorage.GetLevelCompeleNumber(31));
        Assert.Empty(UserDataStorage.LevelsCaptured);
        Assert.False(UserDataStorage.HasLabItem("spMele"));
        Assert.Empty(UserDataStorage.AllActiveLabItems);
        // Resetting puts the lab flag back to its default of true.
        Assert.True(UserDataStorage.isFirstInLab);
        Assert.False(UserDataStorage.HasClickedFreeReward("twitter"));
    }
}
