/*
 * Builds a small world map from bare objects and checks how saved progress, taps, drags, window
 * buttons and premium purchases change it. Every test calls BuildMap before any input or assert.
 * BuildMap loads the player, applies the test's saved data, creates levels, locks, cameras and
 * windows, then steps one frame so the components start. Input then goes through Tap and Click,
 * which push mouse events or OnClick messages through Host and keep frames running with Run. The
 * fields are set by BuildMap and read by the asserts, so any helper that uses them needs BuildMap
 * to have run first.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>The world map: progress, camera, taps on levels and islands, the level window, premium.</summary>
public class MapTests : TestBase
{
    /// <summary>
    /// Root of the map: the levels and island locks are its children, and it carries Drag_Zoom and
    /// LocationMapManager.
    /// </summary>
    GameObject map;
    /// <summary>
    /// Orthographic main camera that Drag_Zoom moves; Tap turns world points into screen points
    /// through it, and tests read its position to see pans.
    /// </summary>
    Camera cam;
    Level l31, l32, l33, l42;
    /// <summary>
    /// Lock object for island 1; its active flag is how the tests tell whether island 1 still
    /// counts as closed on the map.
    /// </summary>
    GameObject lockGo;

    /// <summary>
    /// With a null parent the object stays at the root of the scene.
    /// </summary>
    static GameObject Add(GameObject parent, string name)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.parent = parent.transform;
        return go;
    }

    /// <summary>
    /// One call creates the named child and adds the component, so the map code finds both the name
    /// and the part it expects.
    /// </summary>
    static T Add<T>(GameObject parent, string name) where T : Component { return Add(parent, name).AddComponent<T>(); }

    /// <summary>
    /// FindChild returns null for an unknown name, so a wrong part name throws a
    /// NullReferenceException instead of returning false.
    /// </summary>
    static bool Shown(Level l, string part) { return l.transform.FindChild(part).gameObject.active; }

    /// <summary>
    /// Star i runs 1 to 3 under DefaultModeStars. With the 2 default stars BuildMap saves for level
    /// 31, the expected names are star, star, star_canvas.
    /// </summary>
    static string Star(Level l, int i) { return l.transform.FindChild("DefaultModeStars/Star_" + i).GetComponent<UISprite>().spriteName; }

    /// <summary>
    /// Gives the level every child its code looks up by name (star containers, name label, state
    /// sprites) and a 20 by 20 collider so a tap at its position hits it. Sets its number, the
    /// island in unlockIsland, its following levels and ATTACK mode.
    /// </summary>
    Level AddLevel(int n, float x, int island, params Level[] next)
    {
        var go = Add(map, "MapLevel" + n);
        go.transform.position = new Vector3(x, 0, 10);
        go.AddComponent<BoxCollider>().size = new Vector3(20, 20, 1);
        var sc = Add(go, "StarsContainer");
        Add<UILabel>(sc, "StarsCountTF");
        Add<UISprite>(sc, "StarSprite");
        foreach (var c in new[] { "DefaultModeStars", "AllModeStars" }) {
            var s = Add(go, c);
            for (int i = 1; i <= 3; i++) Add<UISprite>(s, "Star_" + i);
        }
        Add<UILabel>(go, "LevelNameTF");
        // The state sprites are separate children; the tests read CityCanCapture, CityLocked and
        // NotAll through Shown.
        foreach (var c in new[] { "CityCanCapture", "CityCaptured", "CityLocked", "NotAll" }) Add<UISprite>(go, c);
        var l = go.AddComponent<Level>();
        l.number = n;
        l.unlockIsland = island;
        l.next = next;
        l.mode = Level.LevelMode.ATTACK;
        return l;
    }

    /// <summary>Saves the player, then builds the map (levels 31 -> 32 -> 33 on island 1, premium level 42
    /// after 32 on island 5), its cameras and windows, and runs the first frame; saved adds to the saved player.</summary>
    void BuildMap(int[] captured, int[] islands, int stars = 0, System.Action saved = null)
    {
        UserDataStorage.LoadUser();
        saved?.Invoke();
        UserDataStorage.LevelsCaptured.AddRange(captured);
        NUserData.GetInstance().unlocked_islands.AddRange(islands);
        NUserData.GetInstance().stars = stars;
        // Level 31 always has 2 default-mode stars. That is why NotAll shows for it, and why a
        // single later 3-star default finish is enough to master it.
        UserDataStorage.AddLevelModeFinished(31, Level.LevelMode.DEFAULT, 2);

        // Two orthographic cameras: MainCamera is the one Drag_Zoom pans, and the one named Camera
        // is the interface camera.
        var camGo = new GameObject("MainCamera");
        cam = camGo.AddComponent<Camera>();
        cam.orthographic = true;
        var uiGo = new GameObject("Camera");
        uiGo.AddComponent<Camera>().orthographic = true;

        map = new GameObject("Map");
        var dz = map.AddComponent<Drag_Zoom>();
        dz.mainDragZoomCamera = camGo;
        dz.interfacesCamera = uiGo;
        dz.Drag_Axes = new List<Drag_Zoom.AXIS> { Drag_Zoom.AXIS.X, Drag_Zoom.AXIS.Y };
        // Limits run from -1000 to 1000 on both axes, far beyond the level positions of 0 to 200.
        dz.leftDragLimit = dz.bottomDragLimit = -1000;
        dz.rightDragLimit = dz.topDragLimit = 1000;
        // Levels are built from the end of the chain back, because each AddLevel takes its
        // following levels as arguments. 31 leads to 32 and 32 leads to 33, and only 33 belongs to
        // island 1.
        l33 = AddLevel(33, 200, 1);
        // Level 32's next has an empty slot, as an inspector list may leave.
        l32 = AddLevel(32, 100, 0, l33, null);
        l31 = AddLevel(31, 0, 0, l32);
        // Level 42 sits above 32 at (100, 100) on island 5. It is linked back to 32 through
        // _prev_level instead of appearing in 32's next list.
        l42 = AddLevel(42, 100, 5);
        l42.transform.position = new Vector3(100, 100, 10);
        l42._prev_level = l32;
        // The island 1 lock shares level 33's x but sits at z 5, nearer the camera than the level
        // at z 10. Its 60 by 60 collider covers the tap point.
        lockGo = Add(map, "IslandLock_1");
        lockGo.transform.position = new Vector3(200, 0, 5);
        lockGo.AddComponent<BoxCollider>().size = new Vector3(60, 60, 1);
        lockGo.AddComponent<LockedIslandScript>().island_id = 1;
        Add<PremiumIslandScript>(map, "IslandLock_Premium");
        // The manager is added only after every level and lock is under map; like the other
        // components, it starts in the frame stepped at the end of BuildMap.
        map.AddComponent<LocationMapManager>();

        // Each window gets the children its script expects by name: close and action buttons,
        // labels and sprites. The tests reach them through WindowManager.GetWindow and
        // Util.GetChildByName.
        var wm = new GameObject("Windows").AddComponent<WindowManager>();
        var ngw = Add<NGameWindowScript>(wm.gameObject, "NGameWindow");
        foreach (var b in new[] { "BtnClose", "PlayBtn" }) Add(ngw.gameObject, b);
        Add<UILabel>(ngw.gameObject, "titleTF");
        Add<UISprite>(ngw.gameObject, "ModeIcon");
        var uiw = Add<UnlockIslandWindowScript>(wm.gameObject, "UnlockIslandWindow");
        foreach (var b in new[] { "BtnClose", "UnlockBtn" }) Add(uiw.gameObject, b);
        Add<UILabel>(uiw.gameObject, "titleTF");
        var price = Add<PriceBS>(uiw.gameObject, "UnlockIslandPrice");
        // The price display is handed its label and star and crystal objects directly through its
        // fields.
        price._txt = Add<UILabel>(price.gameObject, "txt");
        price._star = Add(price.gameObject, "star");
        price._crystal = Add(price.gameObject, "crystal");
        Add(Add<NoMoneyWindowScript>(wm.gameObject, "NoMoneyWindow").gameObject, "BtnClose");
        var aw = Add<AchieveWindow>(wm.gameObject, "AchieveWindow");
        foreach (var c in new[] { "titleTF", "textTF", "rewardTF" }) Add<UILabel>(aw.gameObject, c);
        foreach (var c in new[] { "iconSpr", "crystalSpr", "starSpr" }) Add<UISprite>(aw.gameObject, c);
        var dw = Add<DailyWindowScript>(wm.gameObject, "DailyWindow");
        foreach (var c in new[] { "titleTF", "textTF", "bonusTF" }) Add<UILabel>(dw.gameObject, c);
        Add<UILabel>(Add(dw.gameObject, "FreeBtn"), "Label");
        Add(dw.gameObject, "BtnClose");
        foreach (var c in new[] { "ArrowlSpr", "crystalSpr" }) Add<UISprite>(dw.gameObject, c);
        // One 0.02 s frame starts every component, so asserts right after BuildMap already see the
        // states derived from the saved data.
        Host.Step(0.02f);
    }

    /// <summary>
    /// A T that does not match the registered window throws InvalidCastException.
    /// </summary>
    static T Window<T>(string name) where T : BaseWindowScript { return (T)WindowManager.GetWindow(name); }

    static bool IsOpen(string name) { return WindowManager.GetWindow(name).isShown; }

    static void Click(BaseWindowScript window, string button)
    {
        // Sends OnClick to the named child as a button press would, then Run(1) keeps frames going
        // so the reaction is done before the caller asserts.
        Util.GetChildByName(window.transform, button).SendMessage("OnClick");
        Run(1);
    }

    /// <summary>Presses at the world point, moves by the given pixels and releases.</summary>
    void Tap(Vector3 world, float moveX = 0)
    {
        // Press, move and release each take one 0.02 s frame at the same point except for the x
        // shift. With moveX 0 this is a tap; with a shift it is a drag.
        Vector3 p = cam.WorldToScreenPoint(world);
        Host.Mouse(p, true);
        Host.Step(0.02f);
        p.x += moveX;
        Host.Mouse(p, true);
        Host.Step(0.02f);
        Host.Mouse(p, false);
        Host.Step(0.02f);
        Run(1);
    }

    [Fact]
    public void MapShowsSavedProgress()
    {
        // 31 and 32 captured with island 1 open: 33 becomes capturable and the lock hides, while
        // premium level 42 stays locked without showing CityLocked.
        BuildMap(new[] { 31, 32 }, new[] { 1 });

        Assert.Equal(Level.StateType.CAPTURED, l31.State);
        Assert.True(Shown(l31, "NotAll"));
        Assert.Equal(new[] { "star", "star", "star_canvas" }, new[] { Star(l31, 1), Star(l31, 2), Star(l31, 3) });
        Assert.Equal(Level.StateType.CAPTURED, l32.State);
        Assert.Equal(Level.StateType.UNLOCKED, l33.State);
        Assert.True(Shown(l33, "CityCanCapture"));
        Assert.False(lockGo.active);
        Assert.Equal(Level.StateType.LOCKED, l42.State);
        Assert.False(Shown(l42, "CityLocked"));
        Assert.Equal(31, LocationMapManager.GetLevelSceneNumber(31));
        Assert.Equal(42, LocationMapManager.GetLevelSceneNumber(42));
    }

    [Fact]
    public void ClosedIslandHidesItsLevelsAndShowsItsLock()
    {
        // Nothing captured and no island open: 31 is open as the first level and 32 shows locked.
        // 33, on closed island 1, shows no CityLocked while the lock object stands instead.
        BuildMap(new int[0], new int[0]);

        Assert.Equal(Level.StateType.UNLOCKED, l31.State);
        Assert.Equal(Level.StateType.LOCKED, l32.State);
        Assert.True(Shown(l32, "CityLocked"));
        Assert.False(Shown(l33, "CityLocked"));
        Assert.True(lockGo.active);
        Assert.True(map.GetComponent<LocationMapManager>().GetIsland(1).locked);
    }

    [Fact]
    public void MapStartCentresOnTheLastOpenedLevel()
    {
        // Just_Completed_Level is reset to 0, so there is no completion to play out. The camera
        // starts centred on level 32 at x 100, and 32 is capturable at once.
        BuildMap(new[] { 31 }, new int[0], saved: () => { UserDataStorage.AddLevelCompleted(31); UserDataStorage.Just_Completed_Level = 0; });

        Assert.Equal(new Vector3(100, 0, 0), cam.transform.position);
        Assert.True(Shown(l32, "CityCanCapture"));
    }

    [Fact]
    public void AfterAFirstCompletionTheLevelOpensWhenThePanEnds()
    {
        // Unlike the test above, Just_Completed_Level is not reset. The map first shows 32 locked
        // and clears the value to 0. After two seconds of panning to x 100, 32 is open and has an
        // open_wave child.
        BuildMap(new[] { 31 }, new int[0], saved: () => UserDataStorage.AddLevelCompleted(31));

        Assert.True(Shown(l32, "CityLocked"));
        Assert.Equal(0, UserDataStorage.Just_Completed_Level);
        Run(2);
        Assert.Equal(100, cam.transform.position.x, 2);
        Assert.True(Shown(l32, "CityCanCapture"));
        Assert.NotNull(l32.transform.FindChild("open_wave"));
    }

    [Fact]
    public void MapStartShowsTheLevelMasteredBonusOnce()
    {
        // A Level_With_Modes_Reward of 31 at map start opens the daily window with the
        // level-mastered title and sets the value back to 0.
        BuildMap(new[] { 31 }, new int[0], saved: () => UserDataStorage.Level_With_Modes_Reward = 31);

        var window = Window<DailyWindowScript>("DailyWindow");
        Assert.True(window.isShown);
        Assert.Equal(Localization.instance.Get("#LevelMasteredTitle"), Util.GetChildByName(window.transform, "titleTF").GetComponent<UILabel>().text);
        Assert.Equal(0, UserDataStorage.Level_With_Modes_Reward);

        // Every mode of level 31 is done with 2 default stars: a default replay with 3 masters it, once.
        UserDataStorage.AddLevelModeFinished(31, Level.LevelMode.DEFAULT, 3);
        Assert.Equal(31, UserDataStorage.Level_With_Modes_Reward);
        // After the repeated 3-star finish, the test expects the allComplete achievement at
        // progress 1.
        UserDataStorage.AddLevelModeFinished(31, Level.LevelMode.DEFAULT, 3);
        Assert.Equal(1, UserDataStorage.GetAchieve("allComplete").progress);
    }

    [Fact]
    public void TapOpensTheLevelWindowAndPlayLoadsTheLevel()
    {
        BuildMap(new[] { 31 }, new int[0]);
        // The scene the play button loads is the example's level scene.
        LevelScene.RegisterPrefabs();
        // Objects is a private static method of LevelScene, so it is found through reflection and
        // handed to Host.Scene as the builder for Level_map_32.
        var sceneObjects = typeof(LevelScene).GetMethod("Objects", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
        Host.Scene("Level_map_32", () => sceneObjects.Invoke(null, null));

        // A tap on open level 32 fills the level window from that level: number 32, its localized
        // name and the attack mode icon.
        Tap(l32.transform.position);

        var window = Window<NGameWindowScript>("NGameWindow");
        Assert.True(window.isShown);
        Assert.Equal(32, window.level_number);
        Assert.Equal(Localization.instance.Get("#name_level_32"), Util.GetChildByName(window.transform, "titleTF").GetComponent<UILabel>().text);
        Assert.Equal("mode_attack", Util.GetChildByName(window.transform, "ModeIcon").GetComponent<UISprite>().spriteName);

        // Play loads Level_map_32, and the initiator, the current level data and the game UI are
        // all expected to be set for level 32 in ATTACK mode.
        Click(window, "PlayBtn");

        Assert.Equal("Level_map_32", Application.loadedLevelName);
        Assert.Equal(32, LevelInitiator.instance.level_number);
        Assert.Equal(Level.LevelMode.ATTACK, LevelInitiator.instance.mode);
        Assert.Equal(32, CurrentLevelData.current.real_level_number);
        Assert.True(UIGameBS.Instance.ui_ready);
    }

    [Fact]
    public void DragOrLockedLevelOpensNoWindow()
    {
        // Island 1 is open but only 31 is captured, so 32 is open and 33 is still locked.
        BuildMap(new[] { 31 }, new[] { 1 });

        // The 200 pixel move turns the tap into a drag: no window opens and the camera has moved
        // along x.
        Tap(l32.transform.position, 200);
        Assert.False(IsOpen("NGameWindow"));
        Assert.NotEqual(0, cam.transform.position.x);

        // The camera goes back to 0 so that level 33's screen point is worked out from the same
        // start.
        cam.transform.position = Vector3.zero;
        Tap(l33.transform.position);
        Assert.False(IsOpen("NGameWindow"));
    }

    [Fact]
    public void UnlockWithEnoughStarsPaysAndOpensTheIsland()
    {
        // The price is read before building so the player can be given exactly 5 stars more than
        // it. After paying, 5 stars should remain.
        int price = LockedIslandData.GetPrice(1);
        BuildMap(new[] { 31, 32 }, new int[0], price + 5);

        Tap(lockGo.transform.position);
        var window = Window<UnlockIslandWindowScript>("UnlockIslandWindow");
        Assert.True(window.isShown);
        Assert.Equal(1, window.Island_To_Unlock);
        Assert.Equal(LockedIslandData.GetName(1), Util.GetChildByName(window.transform, "titleTF").GetComponent<UILabel>().text);

        Click(window, "UnlockBtn");
        // Extra frames after the click let the map react to the opened island: the lock hides and
        // 33 unlocks.
        Run(5);

        Assert.Equal(5, UserDataStorage.stars);
        Assert.True(UserDataStorage.isIslandOpened(1));
        Assert.False(lockGo.active);
        Assert.Equal(Level.StateType.UNLOCKED, l33.State);
    }

    [Fact]
    public void UnlockWithTooFewStarsOpensNoMoneyAndCloseUnlocksNothing()
    {
        // One star short of the price.
        BuildMap(new[] { 31, 32 }, new int[0], LockedIslandData.GetPrice(1) - 1);

        Tap(lockGo.transform.position);
        Click(Window<UnlockIslandWindowScript>("UnlockIslandWindow"), "UnlockBtn");
        Assert.True(IsOpen("NoMoneyWindow"));
        Assert.False(UserDataStorage.isIslandOpened(1));

        Click(Window<BaseWindowScript>("NoMoneyWindow"), "BtnClose");
        // Stars are raised to 10000 so money cannot be the reason nothing opens. Closing the
        // unlock window instead of pressing unlock must leave the island closed and all 10000
        // stars kept.
        NUserData.GetInstance().stars = 10000;
        Tap(lockGo.transform.position);
        Click(Window<UnlockIslandWindowScript>("UnlockIslandWindow"), "BtnClose");
        Assert.False(UserDataStorage.isIslandOpened(1));
        Assert.Equal(10000, UserDataStorage.stars);
        Assert.True(lockGo.active);
    }

    [Fact]
    public void PremiumOpensThePremiumLevelAndRewardsOnce()
    {
        // Island 5 is not opened and IsPremium starts false, so 42 is locked.
        BuildMap(new[] { 31, 32 }, new int[0]);
        Assert.Equal(Level.StateType.LOCKED, l42.State);
        Assert.False(UserDataStorage.IsPremium);

        // Starting from BuildMap's 0 stars, the first call opens 42 and leaves 50 stars and 500
        // crystals.
        UserDataStorage.AddPremium();

        Assert.Equal(Level.StateType.UNLOCKED, l42.State);
        Assert.True(Shown(l42, "CityCanCapture"));
        Assert.Equal(50, UserDataStorage.stars);
        Assert.Equal(500, UserDataStorage.crystals);

        // A second call keeps premium on and adds no stars, so the reward is given once.
        UserDataStorage.AddPremium();
        Assert.True(UserDataStorage.IsPremium);
        Assert.Equal(50, UserDataStorage.stars);
    }
}
