/*
 * Starts the example level scene through LevelInitiator in each game mode and checks the timers,
 * in-level UI, stored skills, tower guns, winning and losing, and the two tutorials. StartLevel
 * registers prefabs, starts the initiator, sets UserDataStorage.mode and builds the scene, and an
 * optional action can alter the scene before the first step. Closer then moves the towers and
 * deactivates AIManager, so squads come only from the test's own sends and reach their target
 * quickly. Player, Neutral and Enemy each pick the first dome in DomeBehaviourScript.domes with
 * the matching defaultOwner. UI, Text, Window and Tap reach the interface by dotted paths under
 * the object named UI.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Level start, timers, in-level UI and skills, tower guns and the level end.</summary>
public class LevelTests : TestBase
{
    /// <summary>
    /// Loads the example level scene in the mode, as the map starts a level, and runs its first frame
    /// (before it, the scene may be changed).
    /// </summary>
    static void StartLevel(Level.LevelMode mode = Level.LevelMode.DEFAULT, string scene = "Level_x_32", System.Action before = null)
    {
        LevelScene.RegisterPrefabs();
        // The mode is set after StartNormal and before Build, and the before action runs after
        // Build, so it can change the built domes before their first step.
        LevelInitiator.StartNormal(false);
        UserDataStorage.mode = mode;
        LevelScene.Build(scene);
        if (before != null) before();
        Host.Step(0.02f);
    }

    /// <summary>
    /// First throws when no dome has that owner, so each getter needs one in the scene; when
    /// several match, the first in domes is taken.
    /// </summary>
    static DomeBehaviourScript Dome(SquadData.OwnerType owner) { return DomeBehaviourScript.domes.First(d => d.defaultOwner == owner); }
    static DomeBehaviourScript Player { get { return Dome(SquadData.OwnerType.PLAYER); } }
    static DomeBehaviourScript Neutral { get { return Dome(SquadData.OwnerType.NEUTRAL); } }
    static DomeBehaviourScript Enemy { get { return Dome(SquadData.OwnerType.ENEMY); } }

    /// <summary>
    /// Paths are dot-separated below the UI object, for example "rightUI.Skills.Skill1.CountLabel".
    /// </summary>
    static GameObject UI(string path) { return Util.GetChildByNameHierarchy(GameObject.Find("UI").transform, path); }
    static string Text(string path) { return UI(path).GetComponent<UILabel>().text; }
    static T Window<T>(string name) where T : BaseWindowScript { return UI("centerUI." + name).GetComponent<T>(); }

    /// <summary>Taps a UI object through the UI camera.</summary>
    static void Tap(string path)
    {
        // Projects the object's world position through the camera named Camera, so the press lands
        // where the object is drawn; the press and the release each get their own step.
        Vector3 p = Util.GetCamByName("Camera").WorldToScreenPoint(UI(path).transform.position);
        Host.Mouse(p, true);
        Host.Step(0.02f);
        Host.Mouse(p, false);
        Host.Step(0.02f);
    }

    /// <summary>Runs frames until the condition holds or the time is up; answers whether it held.</summary>
    static bool RunUntil(System.Func<bool> done, float seconds, float frame = 0.02f)
    {
        // done is checked before every step and once more at the end, so a condition met on the
        // last step still counts; RunUntil(done, 10) makes roughly 500 steps of 0.02 at most.
        for (float t = 0; t < seconds; t += frame) {
            if (done()) return true;
            Host.Step(frame);
        }
        return done();
    }

    /// <summary>The enemy's tower stands 40 from the player's, the neutral ones out of the way, and the AI is off.</summary>
    static void Closer()
    {
        GameObject.Find("AIManager").active = false;
        int i = 0;
        foreach (DomeBehaviourScript d in DomeBehaviourScript.domes)
            if (d.defaultOwner == SquadData.OwnerType.NEUTRAL)
                d.transform.position = new Vector3(0, 0, 80 + 20 * i++);
        // Player at x -40 and enemy at the origin, 40 apart; tests that want a neutral nearby move
        // it after Closer.
        Player.transform.position = new Vector3(-40, 0, 0);
        Enemy.transform.position = Vector3.zero;
    }

    [Fact]
    public void DefaultLevelStartsFromItsScene()
    {
        StartLevel();
        Assert.Equal(32, LevelInitiator.instance.level_number);
        Assert.Equal(Level.LevelMode.DEFAULT, LevelInitiator.instance.mode);
        Assert.Equal(32, CurrentLevelData.current.level_number);
        Assert.True(UIGameBS.added);
        Assert.True(UIGameBS.Instance.ui_ready);
        Assert.True(UIGameBS.Instance.transform.parent == LevelInitiator.instance.transform);
        // The default mode carries no ChessModeTimer, unlike the chess tests.
        Assert.Null(LevelInitiator.instance.GetComponent<ChessModeTimer>());
        Assert.True(TutorialScript.Complete);
        Assert.True(Player._inited && Enemy._inited);
        Assert.True(Util.GetCamByName("Camera").enabled);
        // After 2.1 the timer reads 00:02, whole seconds shown as minutes:seconds.
        Run(2.1f);
        Assert.Equal("00:02", Text("topUI.LevelTimer"));
        Assert.Equal(1f, UI("topUI.LevelTimer").GetComponent<UILabel>().alpha);
    }

    [Fact]
    public void ChessLevelKeepsItsTurnTimer()
    {
        StartLevel(Level.LevelMode.CHESS);
        // A second step; by then the chess timer must be present, and the player must have the
        // first turn.
        Host.Step(0.02f);
        Assert.NotNull(LevelInitiator.instance.GetComponent<ChessModeTimer>());
        Assert.True(ChessModeTimer.need_mode);
        Assert.True(ChessModeTimer.IsPlayerTurn());
    }

    [Fact]
    public void ColonizationCountsDownFromTheTableStart()
    {
        StartLevel(Level.LevelMode.COLONIZATION);
        // 4.9 counted down from 65 leaves 60.1, shown as 01:00.
        Run(4.9f, 0.1f);
        // level 32 starts at 65 s
        Assert.Equal("01:00", Text("topUI.LevelTimer"));
    }

    [Fact]
    public void FirstCaptureInColonizationAddsTheTablesTime()
    {
        StartLevel(Level.LevelMode.COLONIZATION);
        Closer();
        // The neutral sits between the towers, 20 from the player's.
        Neutral.transform.position = new Vector3(-20, 0, 0);
        Player.Units = 30;
        Player.SendSquad(Neutral.transform.position, Neutral);
        Assert.True(RunUntil(() => Neutral.Owner == SquadData.OwnerType.PLAYER, 10));
        Run(0.1f);
        // 65 s at the start, +10 for the first capture
        Assert.InRange(LevelTimer.GetLevelTime() + LevelTimer.GetFactTime(), 74, 75);
        Assert.Contains("+10", UI("centerUI.ColonFlyText").GetComponent<UILabel>().text);
        // The flag must be cleared by the first capture; EachLevelStartsAfresh expects it set
        // again when a level starts.
        Assert.False(DomeAttackBS.first_player_capture);
    }

    [Fact]
    public void PauseIsNotCounted()
    {
        StartLevel();
        // 3.1 played, then 10 paused keep the label at 00:03, and 2 more after closing make it
        // 00:05.
        Run(3.1f, 0.1f);
        Tap("topUI.PauseBtn");
        Assert.True(Window<PauseWindowScript>("PauseWindow").isShown);
        Assert.True(PauseBS.Pause);
        Run(10, 0.1f);
        Assert.Equal("00:03", Text("topUI.LevelTimer"));
        Tap("centerUI.PauseWindow.BtnClose");
        Run(2, 0.1f);
        Assert.False(PauseBS.Pause);
        Assert.Equal("00:05", Text("topUI.LevelTimer"));

        // A reset while stopped counts the pause from the reset on.
        LevelTimer.Stop();
        Run(2, 0.1f);
        // Stopped for 2, reset, 0.2 more while stopped, then resumed for 1.05: only the time after
        // Resume counts, giving 00:01.
        LevelTimer.Reset();
        Run(0.2f, 0.1f);
        LevelTimer.Resume();
        Run(1.05f, 0.1f);
        Assert.Equal("00:01", Text("topUI.LevelTimer"));
    }

    [Fact]
    public void ChessTurnTimeAndTurnSwitching()
    {
        StartLevel(Level.LevelMode.CHESS);
        Run(1.1f, 0.1f);
        UILabel label = UI("topUI.ChessModeText").GetComponent<UILabel>();
        // After 1.1 the turn label reads "2" and is green during the player's turn.
        Assert.Equal("2", label.text);
        Assert.Equal(Color.green, label.color);
        Closer();
        Player.SendSquad(Enemy.transform.position, Enemy);
        Host.Step(0.02f);
        // Once the player has sent a squad, the label shows "..." until the turn passes.
        Assert.Equal("...", label.text);
        // the squad resolves at the enemy tower, and a second later the enemy has the turn
        Assert.True(RunUntil(() => ChessModeTimer.last_owner == SquadData.OwnerType.ENEMY, 15));
        Host.Step(0.02f);
        Assert.Equal(Color.red, label.color);
    }

    [Fact]
    public void SkillButtonsSpendStoredSkillsWhoseEffectsShowWhileTheyLast()
    {
        StartLevel();
        // One of each of three skill types is stored; the taps below expect Skill1, Skill2 and
        // Skill3 to use BOOST_PRODUCTION, BOOST_UNIT and TOWER_GOD_MODE.
        foreach (SkillLevel.Type type in new[] { SkillLevel.Type.BOOST_PRODUCTION, SkillLevel.Type.BOOST_UNIT, SkillLevel.Type.TOWER_GOD_MODE })
            UserDataStorage.AddSkillToStorage(type, 1);
        Run(0.1f);
        Assert.Equal("1", Text("rightUI.Skills.Skill1.CountLabel"));

        Tap("rightUI.Skills.Skill1");
        Assert.True(SkillLevel.ActiveSkill(SkillLevel.Type.BOOST_PRODUCTION, SquadData.OwnerType.PLAYER));
        Assert.Equal(0, UserDataStorage.GetSkillCount(SkillLevel.Type.BOOST_PRODUCTION));
        Run(0.1f);
        Assert.Equal("0", Text("rightUI.Skills.Skill1.CountLabel"));
        // The production boost shows as a child named stun on the player's dome only; god mode
        // adds a second one, so two are counted.
        Assert.NotNull(Player.transform.FindChild("stun"));
        Assert.Null(Enemy.transform.FindChild("stun"));
        Assert.True(UI("rightUI.Skills.Skill1.CoolDown").active);

        Tap("rightUI.Skills.Skill3");
        Assert.True(SkillLevel.ActiveSkill(SkillLevel.Type.TOWER_GOD_MODE, SquadData.OwnerType.PLAYER));
        Run(0.1f);
        Assert.Equal(2, Player.gameObject.GetComponentsInChildren<Transform>().Count(t => t.name == "stun"));

        Tap("rightUI.Skills.Skill2");
        Player.Units = 10;
        Player.SendSquad(Neutral.transform.position, Neutral);
        GameObject squad = Player.lastUnit;
        // The scale is read before a frame has passed and must then be 1.5 times larger, the
        // BOOST_UNIT factor the next test also checks.
        Vector3 scale = squad.transform.localScale;
        Run(0.1f);
        Assert.Equal(scale.x * 1.5f, squad.transform.localScale.x, 3);

        // the skills last their time, then the effects go
        Run(11, 0.1f);
        Assert.False(SkillLevel.ActiveSkill(SkillLevel.Type.BOOST_PRODUCTION, SquadData.OwnerType.PLAYER));
        Assert.Null(Player.transform.FindChild("stun"));
        Assert.False(UI("rightUI.Skills.Skill1.CoolDown").active);
    }

    [Fact]
    public void SkillWithNoneStoredDoesNothing()
    {
        StartLevel();
        // Nothing is stored, so tapping Skill2 must leave the player's BOOST_UNIT inactive.
        Tap("rightUI.Skills.Skill2");
        Assert.False(SkillLevel.ActiveSkill(SkillLevel.Type.BOOST_UNIT, SquadData.OwnerType.PLAYER));
        // the enemy needs none, and its skills are its own
        SkillLevel.UseSkill(SkillLevel.Type.BOOST_UNIT, SquadData.OwnerType.ENEMY);
        Assert.True(SkillLevel.ActiveSkill(SkillLevel.Type.BOOST_UNIT, SquadData.OwnerType.ENEMY));
        Assert.False(SkillLevel.ActiveSkill(SkillLevel.Type.BOOST_UNIT, SquadData.OwnerType.PLAYER));
        Assert.Equal(1.5f, SkillLevel.GetSkill(SkillLevel.Type.BOOST_UNIT, SquadData.OwnerType.ENEMY).factor);
    }

    [Fact]
    public void TestButtonsOpenTheirWindows()
    {
        StartLevel();
        // The arrays pair each test button with its window; the expression in the loop requires a
        // GameOverWindow with winner set only for winTestBtn, and looseTestBtn opens the same
        // window with winner not set.
        string[] buttons = { "winTestBtn", "levelupTestBtn", "bankTestBtn", "looseTestBtn" };
        string[] windows = { "GameOverWindow", "LevelUpWindow", "BankWindow", "GameOverWindow" };
        for (int i = 0; i < buttons.Length; i++) {
            Tap("topUI." + buttons[i]);
            BaseWindowScript window = Window<BaseWindowScript>(windows[i]);
            Assert.True(window.isShown);
            Assert.Equal(i == 0, window is GameOverWindowScript && ((GameOverWindowScript)window).winner);
            // The window is hidden and given 0.5 before the next tap, since two buttons share
            // GameOverWindow.
            window.Hide();
            Run(0.5f);
        }
    }

    [Fact]
    public void SquadInRangeIsShotAndLosesTheBulletsUnits()
    {
        StartLevel();
        Closer();
        Player.Units = 20;
        Player.SendSquad(Enemy.transform.position, Enemy);
        // lastUnit is read right after SendSquad, so it is the squad just sent.
        SquadBS squad = Player.lastUnit.GetComponent<SquadBS>();
        float units = squad.Units;
        Assert.True(RunUntil(() => squad.Units < units, 10));
        BulletData bullet = new BulletData();
        // A fresh BulletData set to SPLASH supplies the expected damage, so the squad must have
        // lost exactly one splash hit.
        bullet.Type = BulletData.BulletType.SPLASH;
        Assert.Equal(units - bullet.UnitsDamage, squad.Units);
        // The hit must land within the enemy's AttackDistance plus 5, and the enemy tower must be
        // unable to fire again straight away.
        Assert.True(Vector3.Distance(squad.transform.position, Enemy.transform.position) <= Enemy.DataObj.AttackDistance() + 5);
        Assert.False(Enemy.AbleToShot);
    }

    [Fact]
    public void PlayerGunsShootWithTheCannonResearch()
    {
        // relCan at level 3 is stored before the level starts, so the player's guns are set up
        // with it.
        NUserData.GetInstance().AddLabItem("relCan", 3);
        StartLevel();
        Closer();
        // The player's tower is given splash bullets, and SetOwnerView is called after the change.
        Player.defaultBulletType = BulletData.BulletType.SPLASH;
        Player.SetOwnerView();
        Enemy.Units = 20;
        Enemy.SendSquad(Player.transform.position, Player);
        Assert.True(RunUntil(() => Object.FindObjectOfType(typeof(BulletBS)) != null, 10));
        BulletData bullet = ((BulletBS)Object.FindObjectOfType(typeof(BulletBS))).DataObj;
        Assert.Equal(SquadData.OwnerType.PLAYER, bullet.Owner);
        // 3 s less the level 3 research's 15 %
        Assert.Equal(2.55f, bullet.ReloadTime, 3);
    }

    [Fact]
    public void FriendlySquadsAreNotShotNorByTowersWithoutCannons()
    {
        StartLevel();
        Closer();
        Player.defaultBulletType = BulletData.BulletType.SPLASH;
        Player.SetOwnerView();
        Player.Units = 20;
        // A player squad passes a player gun tower for 3 and must keep every unit; both towers are
        // expected to still be able to fire.
        Player.SendSquad(Neutral.transform.position, Neutral);
        SquadBS squad = Player.lastUnit.GetComponent<SquadBS>();
        float units = squad.Units;
        Run(3);
        Assert.Equal(units, squad.Units);
        Assert.True(Player.AbleToShot && Neutral.AbleToShot);
    }

    [Fact]
    public void CapturingTheLastEnemyTowerWinsOnce()
    {
        StartLevel();
        Closer();
        Player.Units = 100;
        Player.SendSquad(Enemy.transform.position, Enemy);
        // CurrentLevelData.Ended is passed as the condition itself.
        Assert.True(RunUntil(CurrentLevelData.Ended, 20));
        Assert.True(CurrentLevelData.current.victory);
        Assert.True(UserDataStorage.IsLevelCaptured(32));
        Assert.Equal(1, UserDataStorage.GetLevelCompeleNumber(32));
        // under the table's 70 s for three stars
        Assert.Equal(3, UserDataStorage.GetLevelModeStarsNumber(32, Level.LevelMode.DEFAULT));
        GameOverWindowScript over = Window<GameOverWindowScript>("GameOverWindow");
        Assert.True(over.isShown && over.winner);
        Assert.Equal(1, CurrentLevelData.current.towers_captured[Enemy.defaultType]);
        // The enemy's gun tower, now the player's, counts as recaptured once.
        Assert.Equal(1, CurrentLevelData.current.towers_recaptured[Enemy]);
        // The total row's points go to experience; the won level counts toward the first quest.
        Assert.Equal(250, UserDataStorage.exp);
        Assert.Equal(1, UserDataStorage.GetQuest(1).progress);

        // A later loss report must not change the result: victory and winner stay set, the
        // completion count stays 1, and the timer is stopped.
        CurrentLevelData.HandleGameOver(false);
        Run(0.5f);
        Assert.True(CurrentLevelData.current.victory && over.winner);
        Assert.Equal(1, UserDataStorage.GetLevelCompeleNumber(32));
        Assert.True(LevelTimer.Stopped());

        // The window's button goes back to the map, showing "Loading" meanwhile.
        GameObject loading = UI("centerUI.LoadingLevelPanel.Loading_TF");
        // A no-op callback for LOCATIONS_SCENE; the test then checks loadedLevelName.
        Host.Scene(SceneManager.LOCATIONS_SCENE, () => { });
        Tap("centerUI.GameOverWindow.BtnClose");
        Assert.True(loading.activeSelf);
        Assert.Equal(SceneManager.LOCATIONS_SCENE, Application.loadedLevelName);
    }

    [Fact]
    public void LosingTheLastPlayerTowerLoses()
    {
        StartLevel();
        Closer();
        Enemy.Units = 30;
        Enemy.SendSquad(Player.transform.position, Player);
        // The player's tower is left empty after the send, so the enemy squad can take it.
        Player.Units = 0;
        Assert.True(RunUntil(CurrentLevelData.Ended, 20));
        Assert.False(CurrentLevelData.current.victory);
        Assert.False(UserDataStorage.IsLevelCaptured(32));
        GameOverWindowScript over = Window<GameOverWindowScript>("GameOverWindow");
        Assert.True(over.isShown && !over.winner);
        // A lost level gives no experience.
        Assert.Equal(0, UserDataStorage.exp);
    }

    [Fact]
    public void KingOfTheHillIsNotWonByTakingTheEnemysTowers()
    {
        // Before the first step, each dome's king values copy its defaults, so the king mode
        // starts from the usual layout.
        StartLevel(Level.LevelMode.KING_OF_THE_HILL, before: () => {
            foreach (DomeBehaviourScript d in DomeBehaviourScript.domes) {
                d.kingOwner = d.defaultOwner;
                d.kingUnits = d.defaultUnits;
                d.kingMaxUnits = d.defaultMaxUnits;
            }
        });
        Closer();
        Player.Units = 100;
        Player.SendSquad(Enemy.transform.position, Enemy);
        // Owning the enemy's tower is not enough in this mode; a second later the level must still
        // be running.
        Assert.True(RunUntil(() => Enemy.Owner == SquadData.OwnerType.PLAYER, 20));
        Run(1);
        Assert.False(CurrentLevelData.Ended());
    }

    [Fact]
    public void EachLevelStartsAfresh()
    {
        // Stale state from an earlier level: both first-capture flags cleared and a victorious
        // CurrentLevelData. Starting Level_x_33 must set the flags again and replace the data.
        DomeAttackBS.first_player_capture = DomeAttackBS.first_enemy_capture = false;
        CurrentLevelData.current = new CurrentLevelData();
        CurrentLevelData.current.victory = true;
        StartLevel(Level.LevelMode.DEFAULT, "Level_x_33");
        Assert.True(DomeAttackBS.first_player_capture && DomeAttackBS.first_enemy_capture);
        Assert.False(CurrentLevelData.current.victory || CurrentLevelData.Ended());
        Assert.Equal(33, CurrentLevelData.current.level_number);
        Run(1);
        // The units label shows the player's units cut to an int.
        Assert.Equal("" + (int)Player.Units, Text("bottomUI.StatePanel.PlayerUnits"));
    }

    [Fact]
    public void TutorialShowsStepsUntilSavedComplete()
    {
        LevelScene.RegisterPrefabs();
        LevelScene.Build("Level_x_32");
        GameObject tutorial = new GameObject("Tutorial");
        tutorial.AddComponent<TutorialScript>();
        // Two steps, Step0 and Step1, are made under the object named Tutorial before the first
        // frame.
        for (int i = 0; i < 2; i++)
            new GameObject("Step" + i).transform.parent = tutorial.transform;
        Host.Step(0.02f);
        Assert.True(TutorialScript.IsShown());
        Assert.False(TutorialScript.Complete);
        // While the tutorial shows, the player's unit count must not change over 3.
        float units = Player.Units;
        Run(3);
        Assert.Equal(units, Player.Units);
        // Each press and release at the screen origin is expected to advance one step; after two
        // the tutorial is complete and saved for level 32.
        for (int i = 0; i < 2; i++) {
            Host.Mouse(Vector3.zero, true);
            Host.Step(0.02f);
            Host.Mouse(Vector3.zero, false);
            Host.Step(0.02f);
        }
        Assert.True(TutorialScript.Complete && !TutorialScript.IsShown());
        Assert.True(UserDataStorage.IsTutorialComplete(32));

        // a level whose tutorial is saved complete drops it
        LevelScene.Build("Level_x_32");
        // One step this time; within two frames the saved completion must hide it and remove the
        // Tutorial object.
        tutorial = new GameObject("Tutorial");
        tutorial.AddComponent<TutorialScript>();
        new GameObject("Step").transform.parent = tutorial.transform;
        Host.Step(0.02f);
        Host.Step(0.02f);
        Assert.True(TutorialScript.Complete && !TutorialScript.IsShown());
        Assert.True(GameObject.Find("Tutorial") == null);
    }

    /// <summary>Presses on a tower, drags to a point and releases, a frame each.</summary>
    static void Drag(DomeBehaviourScript from, Vector3 to)
    {
        // Camera.main is the camera tagged MainCamera; the press is made over the source tower.
        Host.Mouse(Camera.main.WorldToScreenPoint(from.transform.position), true);
        Host.Step(0.02f);
        foreach (bool held in new[] { true, false }) {
            // The target is offset by (2, 0, 2); the first move keeps the button down and the
            // second releases at the same point.
            Host.Mouse(Camera.main.WorldToScreenPoint(to + new Vector3(2, 0, 2)), held);
            Host.Step(0.02f);
        }
    }

    [Fact]
    public void FirstLessonSendsOnlyToItsTowerAndTheHandShowsWrongMoves()
    {
        FirstLevelTutorial lesson = null;
        GameObject hand = null;
        StartLevel(before: () => {
            // The lesson and the hand are made in before, so they start with the level's first
            // step.
            lesson = new GameObject("Lesson").AddComponent<FirstLevelTutorial>();
            hand = new GameObject("Hand");
            hand.AddComponent<HandHelper>();
        });
        Closer();
        // second_dome names the tower the lesson allows the first send to reach.
        lesson.second_dome = Neutral.gameObject;
        Neutral.transform.position = new Vector3(-40, 0, 30);
        Run(0.1f);
        Assert.False(hand.active);
        // A drag to the enemy sends nothing; a drag to the neutral sends a squad.
        Drag(Player, Enemy.transform.position);
        Assert.Null(Player.lastUnit);
        Drag(Player, Neutral.transform.position);
        Assert.NotNull(Player.lastUnit);
        Run(0.5f);

        // then every move is free; MELEE against AIR is a wrong one
        Drag(Player, Enemy.transform.position);
        Assert.Equal(SquadData.OwnerType.PLAYER, Player.lastUnit.GetComponent<SquadBS>().Owner);
        Assert.NotEqual(Neutral.transform.position.z, Player.lastUnit.transform.position.z);
        Assert.True(hand.active);
        Assert.Equal(Localization.instance.Get("#wrong"), Text("centerUI.CorrectWrongText"));
    }
}
