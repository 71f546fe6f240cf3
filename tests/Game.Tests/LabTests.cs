/*
 * Builds the laboratory and the pre-level lab by hand from label, sprite, button and price
 * components. It loads a saved player and checks item states, prices, research, group unlocking,
 * reset and the pre-level activation flow against the table data. Make turns a compact spec string
 * into a child hierarchy, and ITEM, GROUP and LEVEL_GROUP name the parts each lab widget reads. A
 * test calls Player, usually with Complete31, to set stored data and register the map levels. It
 * then calls Lab or LevelLab to build the scene and run its start, and acts through Click, which
 * sends OnClick and then calls Run(1) before anything is asserted.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>The laboratory and the pre-level lab, built from the tables.</summary>
public class LabTests : TestBase
{
    /// <summary>
    /// Parts of one skill item shared by both lab scenes; Lab adds a LabItemPrice and a
    /// locked-state level label, and LevelLab adds a PriceRightIco price, a level label and
    /// particles.
    /// </summary>
    const string ITEM = "DescrTitle:L DescrPassive:L DescrBoost:L item_frame:S SkillDescrIcon:SB";
    /// <summary>
    /// Parts of a laboratory group, including the GroupLockState branch whose button and price
    /// unlock the group; the nested names rely on Make reusing children it has already made.
    /// </summary>
    const string GROUP = "LeftContainer/LabGroupLevel:L LeftContainer/ItemTitle:L LeftContainer/LabGroupLevelBg:S LeftContainer/Icon:S "
        + "GroupLockState/GroupUnlockBtn:B GroupLockState/GroupUnlockBtn/UnlockGroupPrice:P GroupLockState/GroupLock_TF:L GroupLockState/GroupUnlockLabel:L";
    /// <summary>
    /// Pre-level group parts: the containers sit under ContainerLeft instead of LeftContainer, and
    /// there is no unlock button.
    /// </summary>
    const string LEVEL_GROUP = "ContainerLeft/LabGroupLevel:L ContainerLeft/ItemTitle:L ContainerLeft/LabGroupLevelBg:S ContainerLeft/Icon:S lab_item_bg:S GroupLock_TF:L";

    /// <summary>
    /// The NUserData singleton; Player writes stars, crystals and lab items through it.
    /// </summary>
    static NUserData Data { get { return NUserData.GetInstance(); } }

    static GameObject Child(GameObject parent, string name)
    {
        var go = new GameObject(name);
        // With a null parent the object stays at scene root.
        if (parent != null) go.transform.parent = parent.transform;
        return go;
    }

    /// <summary>Makes the children named by the paths; after ':' L adds a label, S a sprite, B a button, P a price.</summary>
    static GameObject Make(GameObject root, string spec)
    {
        // Entries are split on single spaces, so a spec must use one space between entries. For
        // example, "GroupLockState/GroupUnlockBtn:B" finds or makes GroupLockState, then makes
        // GroupUnlockBtn under it and gives that object a ButtonListener and a BoxCollider.
        foreach (string entry in spec.Split(' ')) {
            string[] parts = entry.Split(':');
            GameObject go = root;
            foreach (string name in parts[0].Split('/')) {
                // An existing child is found before a new one is made, so a later entry such as
                // GroupUnlockBtn/UnlockGroupPrice extends the branch an earlier entry built
                // instead of duplicating it.
                Transform t = go.transform.FindChild(name);
                go = t != null ? t.gameObject : Child(go, name);
            }
            // An entry with no ':' only makes objects, as with BtnClose or ItemParticles; letters
            // combine, so "SB" adds a sprite and then a button.
            foreach (char k in parts.Length > 1 ? parts[1] : "") {
                if (k == 'L') go.AddComponent<UILabel>();
                if (k == 'S') go.AddComponent<UISprite>();
                if (k == 'B') { go.AddComponent<ButtonListener>(); go.AddComponent<BoxCollider>(); }
                if (k == 'P') {
                    var p = go.AddComponent<PriceBS>();
                    // A price gets its own txt label and star and crystal sprites as children, so
                    // tests read a price's text at a path such as LabItemPrice/txt.
                    p._txt = Child(go, "txt").AddComponent<UILabel>();
                    p._star = Child(go, "star").AddComponent<UISprite>().gameObject;
                    p._crystal = Child(go, "crystal").AddComponent<UISprite>().gameObject;
                }
            }
        }
        return root;
    }

    /// <summary>
    /// FindChild takes a slash path relative to root; if nothing is found, .gameObject fails the
    /// test with a null reference.
    /// </summary>
    static GameObject Find(GameObject root, string path) { return root.transform.FindChild(path).gameObject; }

    static string Text(GameObject root, string path) { return Find(root, path).GetComponent<UILabel>().text; }

    static void Click(GameObject button)
    {
        // OnClick is sent directly to the object rather than through simulated input; Run(1) then
        // lets whatever the click starts, such as a window opening, happen before the asserts.
        button.SendMessage("OnClick");
        Run(1);
    }

    static bool IsOpen(string name) { return WindowManager.GetWindow(name).isShown; }

    /// <summary>The saved player, and the map levels the lab groups are unlocked by.</summary>
    static void Player(float stars, float crystals, params object[] items)
    {
        // The saved user is loaded first, and the values below are then set on top of it.
        UserDataStorage.LoadUser();
        Data.stars = stars;
        Data.crystals = crystals;
        // items alternates id and level, for example ("spMele", 2, "attMele", 1); an odd count
        // fails with an index out of range on the missing level.
        for (int i = 0; i < items.Length; i += 2) Data.AddLabItem((string)items[i], (int)items[i + 1]);
        // Registers inactive Level objects for 31, 33, 35 and 42 in LocationMapManager.Levels,
        // each with number and _number_real equal.
        foreach (int n in new[] { 31, 33, 35, 42 }) {
            var go = new GameObject("MapLevel" + n);
            go.SetActive(false);
            var l = go.AddComponent<Level>();
            l.number = l._number_real = n;
            LocationMapManager.Levels[n] = l;
        }
    }

    /// <summary>Level 31 completed earlier (the map has since shown it).</summary>
    static void Complete31()
    {
        UserDataStorage.AddLevelCompleted(31);
        // Clearing Just_Completed_Level means no fresh completion is pending;
        // LabShowsTheSkillTheCompletedLevelOpened sets it to 33 instead to get the new-skill
        // window.
        UserDataStorage.Just_Completed_Level = 0;
    }

    static void Windows()
    {
        var wm = new GameObject("Windows").AddComponent<WindowManager>().gameObject;
        // The research window's parts; ResearchBtn and BtnClose get no components, and only
        // LabItem_4 carries a PremiumCrown.
        string research = "Title_TF:L Description_TF:L CurrentDescr:L NextDecr:L ResearchPrice:P ResearchBtn BtnClose LabItem_4/PremiumCrown:S";
        // Adds four LabItem_i slots, one per skill item in a group.
        for (int i = 1; i <= 4; i++) research += " LabItem_" + i + "/ItemParticles LabItem_" + i + "/SkillDescrIcon:S LabItem_" + i + "/item_frame:S LabItem_" + i + "/DescrPassive:L";
        // Each window script is added after Make has built its children, because Unity runs Awake
        // as soon as a component is added to an active object.
        Make(Child(wm, "ResearchSkillWindow"), research).AddComponent<ResearchSkillWindowScript>();
        Make(Child(wm, "NoMoneyWindow"), "BtnClose").AddComponent<NoMoneyWindowScript>();
        Make(Child(wm, "DailyWindow"), "titleTF:L textTF:L bonusTF:L FreeBtn/Label:L ArrowlSpr:S crystalSpr:S BtnClose").AddComponent<DailyWindowScript>();
        Make(Child(wm, "NewSkillWindow"), "titleTF:L BtnClose").AddComponent<NewSkillWindowScript>();
        Make(Child(wm, "AchieveWindow"), "titleTF:L textTF:L rewardTF:L iconSpr:S crystalSpr:S starSpr:S BtnClose").AddComponent<AchieveWindow>();
    }

    /// <summary>The laboratory scene: the groups under "LabMainContainer", each item's id from the table.</summary>
    static GameObject Lab(params string[] groups)
    {
        // curScene is set before anything is built, so the lab components already see the
        // laboratory scene when they start.
        SceneManager.curScene = SceneManager.Scene.LABORATORY;
        var main = Child(new GameObject("Panel"), "LabMainContainer");
        // The UIPanel goes on the Panel object above LabMainContainer.
        main.transform.parent.gameObject.AddComponent<UIPanel>();
        Make(main, "ResetBtn/BuyOrUpgLabel:L ResetBtn/ResetLabPrice:P ResetBtn:B");
        // The reset button reports to LabMainContainer, which gets the LabItemManager below.
        Find(main, "ResetBtn").GetComponent<ButtonListener>().receiver = main;
        foreach (string g in groups) {
            var go = Make(Child(main, g), GROUP);
            for (int i = 1; i <= 4; i++)
                Make(Child(go, "SkillItem_" + i), ITEM + " LabItemPrice:P LockedItemState/LabItemLevel:L").AddComponent<LabItemBS>()._id = LabGroupData.GetLabItemId(g, i);
            // The group component is added after its four items exist.
            go.AddComponent<LabItemGroup>()._id = g;
        }
        // The manager and the windows come last, and one 0.02 step starts them over the finished
        // hierarchy.
        main.AddComponent<LabItemManager>();
        Windows();
        Host.Step(0.02f);
        return main;
    }

    static LabItemBS Item(GameObject lab, string group, int i) { return Find(lab, group + "/SkillItem_" + i).GetComponent<LabItemBS>(); }

    static void Research(LabItemBS item)
    {
        // Clicking the item's SkillDescrIcon is expected to open ResearchSkillWindow; its
        // ResearchBtn is then clicked.
        Click(Find(item.gameObject, "SkillDescrIcon"));
        Click(Find(WindowManager.GetWindow("ResearchSkillWindow").gameObject, "ResearchBtn"));
    }

    [Fact]
    public void GroupsLockedByLevelOrBoughtAndMagicComingSoon()
    {
        // Two items are owned and level 31 is complete. group_magic is unlocked outright, yet the
        // test expects its items still locked and showing the coming-soon text. group_air stays
        // locked with its lock panel shown.
        Player(0, 0, "spMele", 2, "attMele", 1);
        Complete31();
        UserDataStorage.SetGroupActivatedCount("group_meele", 2);
        Data.UnlockLabGroup("group_magic");
        var lab = Lab("group_meele", "group_air", "group_magic");

        Assert.Equal(LabItemBS.LabItemState.CAN_UPGRADE, Item(lab, "group_meele", 2).State);
        // The second item reads level 1 with a price of 25, while the first can no longer be
        // upgraded.
        Assert.Equal("1", Text(lab, "group_meele/SkillItem_2/LockedItemState/LabItemLevel"));
        Assert.Equal("25", Text(lab, "group_meele/SkillItem_2/LabItemPrice/txt"));
        Assert.Equal(LabItemBS.LabItemState.NO_UPGRADE, Item(lab, "group_meele", 1).State);
        Assert.False(Find(lab, "group_meele/GroupLockState").active);
        Assert.Equal(LabItemBS.LabItemState.GROUP_LOCKED, Item(lab, "group_air", 1).State);
        Assert.True(Find(lab, "group_air/GroupLockState").active);
        Assert.Equal(LabItemBS.LabItemState.GROUP_LOCKED, Item(lab, "group_magic", 1).State);
        Assert.Equal(Localization.instance.Get("#coming_soon"), Text(lab, "group_magic/GroupLockState/GroupLock_TF"));
    }

    [Fact]
    public void ResearchBuysTheNextLevelWithStarsAndIsSaved()
    {
        // 30 stars with spMele at level 1; one research leaves 5, so the step from level 1 to 2
        // costs 25.
        Player(30, 0, "spMele", 1);
        Complete31();
        UserDataStorage.SetGroupActivatedCount("group_meele", 5);
        var lab = Lab("group_meele");

        Research(Item(lab, "group_meele", 1));

        Assert.Equal(5, UserDataStorage.stars);
        Assert.Equal(2, Item(lab, "group_meele", 1).level);
        // Reloading the user shows the new level was saved and not only set in memory.
        UserDataStorage.LoadUser();
        Assert.Equal(2, UserDataStorage.LabItemLevel("spMele"));

        // At 5 stars a second research must open NoMoneyWindow and leave spMele at level 2.
        Research(Item(lab, "group_meele", 1));
        Assert.True(IsOpen("NoMoneyWindow"));
        Assert.Equal(2, UserDataStorage.LabItemLevel("spMele"));
    }

    [Fact]
    public void UltimateIsResearchedWithGroupActivations()
    {
        Player(0, 0, "spMele", 1);
        Complete31();
        // 12 activations; after one research of item 4 the count is 2, so that level cost 10
        // activations.
        UserDataStorage.SetGroupActivatedCount("group_meele", 12);
        var lab = Lab("group_meele");
        var ultimate = Item(lab, "group_meele", 4);

        Research(ultimate);
        Assert.Equal(1, ultimate.level);
        Assert.Equal(2, UserDataStorage.GetLabGroup("group_meele").activated_count);

        // With 2 activations left the next research is expected to be refused: DailyWindow opens
        // with bonusTF reading 23, and the level stays 1.
        Research(ultimate);
        Assert.True(IsOpen("DailyWindow"));
        Assert.Equal("23", Text(WindowManager.GetWindow("DailyWindow").gameObject, "bonusTF"));
        Assert.Equal(1, ultimate.level);
    }

    [Fact]
    public void GroupUnlocksForStarsOrOpensNoMoney()
    {
        // 40 stars and no items; unlocking group_air leaves 10, a price of 30, and those 10 stars
        // must then be too few for group_sho.
        Player(40, 0);
        var lab = Lab("group_air", "group_sho");

        Click(Find(lab, "group_air/GroupLockState/GroupUnlockBtn"));
        Assert.True(UserDataStorage.IsLabGroupUnlocked("group_air"));
        Assert.Equal(10, UserDataStorage.stars);
        Assert.Equal(LabItemBS.LabItemState.CAN_UPGRADE, Item(lab, "group_air", 1).State);

        Click(Find(lab, "group_sho/GroupLockState/GroupUnlockBtn"));
        Assert.True(IsOpen("NoMoneyWindow"));
        Assert.False(UserDataStorage.IsLabGroupUnlocked("group_sho"));
    }

    [Fact]
    public void ResetRefundsStarsChargesCrystalsAndReloadsTheLab()
    {
        // 500 crystals; the reset is expected to cost 135 crystals and to give back 45 stars for
        // spMele at 2 and critMele at 1.
        Player(0, 500, "spMele", 2, "critMele", 1);
        Complete31();
        var lab = Lab("group_meele");
        bool reloaded = false;
        // The callback runs on a load of LABORATORY_SCENE, so reloaded shows whether the reset
        // loaded the lab again.
        Host.Scene(SceneManager.LABORATORY_SCENE, () => reloaded = true);

        Click(Find(lab, "ResetBtn"));

        Assert.True(reloaded);
        Assert.Equal(500 - 135, UserDataStorage.crystals);
        // The reset is saved: a restart reads it back.
        NUserData.GetInstance().LoadUser();
        Assert.Equal(45, UserDataStorage.stars);
        Assert.Equal(0, UserDataStorage.LabItemLevel("spMele"));
        Assert.Equal(0, UserDataStorage.LabItemLevel("critMele"));
    }

    [Fact]
    public void ResetWithTooFewCrystalsOpensNoMoney()
    {
        // 10 crystals are too few for the reset, so NoMoneyWindow opens and spMele keeps level 2.
        Player(0, 10, "attMele", 0, "spMele", 2);
        Complete31();
        var lab = Lab("group_meele");

        Click(Find(lab, "ResetBtn"));

        Assert.True(IsOpen("NoMoneyWindow"));
        Assert.Equal(2, UserDataStorage.LabItemLevel("spMele"));
    }

    [Fact]
    public void LabShowsTheSkillTheCompletedLevelOpened()
    {
        Player(0, 0);
        // Level 33 counts as just completed; building the lab must then show NewSkillWindow titled
        // with spAir's skill title.
        UserDataStorage.Just_Completed_Level = 33;
        Lab("group_meele", "group_air");

        Assert.True(IsOpen("NewSkillWindow"));
        Assert.Equal(LabData.GetSkillTitle("spAir"), Text(WindowManager.GetWindow("NewSkillWindow").gameObject, "titleTF"));
    }

    /// <summary>The example level scene with the pre-level lab (group_meele) in its UI, started in the first frame.</summary>
    static GameObject LevelLab()
    {
        // Prefabs are registered before Build, and the windows are added after the level scene
        // exists.
        LevelScene.RegisterPrefabs();
        LevelScene.Build("Level_x_32");
        Windows();
        // The pre-level lab goes under the scene object named UI, with its labels wired into
        // LevelLabItemInfo by hand.
        var info = Make(Child(GameObject.Find("UI"), "LevelLab"), "BottomRightAnchor/ApplyBtn:B BottomRightAnchor/SkipBtn:B total:L crystals:L title:L descr:L");
        var lab = info.AddComponent<LevelLabItemInfo>();
        lab.totalPriceLabel = Find(info, "total").GetComponent<UILabel>();
        lab.userCrystalsLabel = Find(info, "crystals").GetComponent<UILabel>();
        lab.tooltipTitleTF = Find(info, "title").GetComponent<UILabel>();
        lab.tooltippTF = Find(info, "descr").GetComponent<UILabel>();
        // Apply and Skip both report to the info object that holds LevelLabItemInfo.
        foreach (var b in new[] { "ApplyBtn", "SkipBtn" }) Find(info, "BottomRightAnchor/" + b).GetComponent<ButtonListener>().receiver = info;
        var group = Make(Child(info, "group_meele"), LEVEL_GROUP);
        for (int i = 1; i <= 4; i++)
            Make(Child(group, "SkillItem_" + i), ITEM + " PriceRightIco:P LabItemLevel/LabItemLevelBg:S LabItemLevel/LabItemLevel:L ItemParticles").AddComponent<LevelLabItemBS>();
        // The group component is added after its four items, with only the group id set.
        group.AddComponent<LevelLabItemGroup>()._id = "group_meele";
        // Run(1) lets the level's opening frames pass; the test then expects ui_ready still false
        // while the pre-level lab is shown.
        Run(1);
        return info;
    }

    /// <summary>
    /// Toggling is a click on the item's SkillDescrIcon; a second toggle turns the item back off.
    /// </summary>
    static void Toggle(GameObject info, int i) { Click(Find(info, "group_meele/SkillItem_" + i + "/SkillDescrIcon")); }

    [Fact]
    public void PreLevelLabActivatesWithinTheCrystalsThenApplyStartsTheBattle()
    {
        // 5 crystals. Activating item 1 shows a total of 4, and also activating item 2 must open
        // NoMoneyWindow. Apply then charges 4, leaving 1, and counts one group activation.
        Player(0, 5, "spMele", 2, "attMele", 1);
        Complete31();
        var info = LevelLab();
        Assert.False(UIGameBS.Instance.ui_ready);

        Toggle(info, 1);
        Assert.Equal(LevelLabItemBS.LevelLabItemState.ACTIVATED, Find(info, "group_meele/SkillItem_1").GetComponent<LevelLabItemBS>().State);
        Assert.Equal("4", Text(info, "total"));
        Assert.Equal(LabData.GetSkillTitle("spMele"), Text(info, "title"));
        Assert.Equal("1", Text(info, "group_meele/ContainerLeft/LabGroupLevel"));
        Assert.True(Find(info, "BottomRightAnchor/ApplyBtn").active);
        Toggle(info, 2);
        Assert.True(IsOpen("NoMoneyWindow"));
        // At 3 crystals, below the total of 4, the crystals label must turn red; setting 5 again
        // restores enough for Apply.
        UserDataStorage.crystals = 3;
        Assert.Equal(Color.red, info.GetComponent<LevelLabItemInfo>().userCrystalsLabel.color);
        UserDataStorage.crystals = 5;

        Click(Find(info, "BottomRightAnchor/ApplyBtn"));

        Assert.Equal(1, UserDataStorage.crystals);
        Assert.Equal(1, UserDataStorage.GetLabGroup("group_meele").activated_count);
        // After Apply the pre-level lab is hidden and the level UI becomes ready.
        Assert.False(info.active);
        Assert.True(UIGameBS.Instance.ui_ready);
    }

    [Fact]
    public void DeactivateThenSkipStartsTheBattleWithoutCharge()
    {
        Player(0, 5, "spMele", 2);
        Complete31();
        var info = LevelLab();

        // Two toggles leave item 1 OPENED and the Skip button showing; Skip must then charge
        // nothing and count no activation.
        Toggle(info, 1);
        Toggle(info, 1);
        Assert.Equal(LevelLabItemBS.LevelLabItemState.OPENED, Find(info, "group_meele/SkillItem_1").GetComponent<LevelLabItemBS>().State);
        Assert.True(Find(info, "BottomRightAnchor/SkipBtn").active);

        Click(Find(info, "BottomRightAnchor/SkipBtn"));

        Assert.Equal(5, UserDataStorage.crystals);
        Assert.Equal(0, UserDataStorage.GetLabGroup("group_meele").activated_count);
        Assert.True(UIGameBS.Instance.ui_ready);
    }
}
