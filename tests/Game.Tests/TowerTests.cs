/*
 * Drives the game's level scene through Host and checks towers, squads, soldiers, AI, obstacles
 * and the boss by their unit counts, owners and UI labels. Level builds "Level_test_1", takes the
 * four towers in child order and runs a few frames. Send issues squads directly, while Drag
 * replays mouse input through the main camera. Obstacle makes trigger spheres that the tests turn
 * into walls, thorns, killers or destroyers by name or component. Each test gets a fresh Host and
 * restored static state from TestBase's constructor, so flags such as
 * DomeAttackBS.first_player_capture start unset in every test.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Towers, squads and soldiers on the example's level: player (MELEE), neutral A (SHOOTING), neutral B
/// (MELEE), enemy (AIR).</summary>
public class TowerTests : TestBase
{
    /// <summary>
    /// Short aliases so that owner assertions stay on one line.
    /// </summary>
    const SquadData.OwnerType P = SquadData.OwnerType.PLAYER, E = SquadData.OwnerType.ENEMY, N = SquadData.OwnerType.NEUTRAL;

    /// <summary>
    /// Set by Level from the Domes children by index: 0 player, 1 a, 2 b, 3 enemy.
    /// </summary>
    DomeBehaviourScript player, a, b, enemy;

    /// <summary>Builds and starts the level; setup runs on the towers before their first frame.</summary>
    void Level(Action setup = null, Level.LevelMode mode = global::Level.LevelMode.DEFAULT, bool ai = false)
    {
        // Prefabs are registered and tutorial 1 is recorded as done before the scene is built, so
        // both are in place when Build runs.
        LevelScene.RegisterPrefabs();
        UserDataStorage.AddTutorialComplete(1);
        LevelScene.Build("Level_test_1");
        // Mode and AI switch are set before any frame runs, so the first update already sees them;
        // the AI stays off unless a test asks for it.
        GameObject.Find("MainLevelScripts").GetComponent<LevelInitiator>().mode = mode;
        GameObject.Find("AIManager").GetComponent<NAIManager>().enabled = ai;
        // The fields depend on this child order; tests that move or retype a tower go through
        // these four references.
        var d = GameObject.Find("Domes").GetComponentsInChildren<DomeBehaviourScript>();
        player = d[0]; a = d[1]; b = d[2]; enemy = d[3];
        // The setup runs after the towers exist but before the first Host.Step, so changed default
        // fields (owner, units, max, type) are read on their first frame.
        setup?.Invoke();
        // 0.2 s in 0.04 s frames is 5 frames (t = 0, 0.04, 0.08, 0.12, 0.16), after which every
        // test can count on the UI being ready.
        Run(0.2f, 0.04f);
        Assert.True(UIGameBS.Instance.ui_ready);
    }

    /// <summary>
    /// Only live squads are found, so a squad destroyed on arrival or in a clash no longer counts
    /// here.
    /// </summary>
    static SquadBS[] Squads(SquadData.OwnerType owner)
    {
        return UnityEngine.Object.FindObjectsOfType(typeof(SquadBS)).Cast<SquadBS>().Where(s => s.Owner == owner).ToArray();
    }

    /// <summary>
    /// Keeps towers on the y = 0 plane; called inside Level's setup so squads sent later aim at the
    /// new spot.
    /// </summary>
    static void Place(DomeBehaviourScript d, float x, float z)
    {
        d.transform.position = new Vector3(x, 0, z);
    }

    /// <summary>Sends a squad from one tower at another, as the AI does, and returns it.</summary>
    static SquadBS Send(DomeBehaviourScript from, DomeBehaviourScript to)
    {
        // The target's own position and the tower are both passed, so the squad heads for the
        // tower as an AI order would.
        from.SendSquad(to.transform.position, to);
        // The squad is read from the sender's lastUnit straight after the call.
        return from.lastUnit.GetComponent<SquadBS>();
    }

    static Vector3 Screen(Vector3 world)
    {
        // Drag points are converted through the scene's main camera so the press lands where that
        // camera shows the tower.
        return Camera.main.WorldToScreenPoint(world);
    }

    /// <summary>Presses on a tower, drags to a point and releases, a frame each.</summary>
    static void Drag(DomeBehaviourScript from, Vector3 to, Action whileHeld = null)
    {
        // Press on the tower and step once so the game sees the press in its own frame.
        Host.Mouse(Screen(from.transform.position), true);
        Host.Step(0.02f);
        // Second frame: the button is still down but over the target point, which is when the drag
        // is live.
        Host.Mouse(Screen(to), true);
        Host.Step(0.02f);
        // The callback runs between the held frame and the release, the only moment drag UI such
        // as the attack balance is visible.
        whileHeld?.Invoke();
        // Release in a third frame; the squad, if any, is sent on this step.
        Host.Mouse(Screen(to), false);
        Host.Step(0.02f);
    }

    /// <summary>
    /// A trigger sphere of radius 3 by default; what it does comes from its name or from the
    /// component the caller adds, as the wall, thorns, edge and pit tests show.
    /// </summary>
    static GameObject Obstacle(string name, Vector3 pos, float radius = 3)
    {
        GameObject o = new GameObject(name);
        o.transform.position = pos;
        SphereCollider c = o.AddComponent<SphereCollider>();
        c.radius = radius;
        c.isTrigger = true;
        return o;
    }

    [Fact]
    public void TowersBreedUpToTheirCapacityAndShowIt()
    {
        // Tower a becomes the player's with a cap of 6, so its count shows capacity stopping
        // breeding.
        Level(() => { a.defaultOwner = P; a.defaultMaxUnits = 6; });
        // About 4.1 s of 0.04 s frames; the player and enemy reach 12, a stops at its cap of 6 and
        // neutral b stays at 5.
        Run(4.1f, 0.04f);
        Assert.Equal(12, player.Units);
        Assert.Equal(12, enemy.Units);
        Assert.Equal(6, a.Units);
        Assert.Equal(5, b.Units);
        var labels = UnityEngine.Object.FindObjectsOfType(typeof(DomeInfoBS)).Cast<DomeInfoBS>().Select(i => i._txt.text).ToList();
        // Labels are compared sorted because FindObjectsOfType gives no order tied to the towers.
        Assert.Equal(new[] { "12", "6", "5", "12" }.OrderBy(s => s), labels.OrderBy(s => s));
    }

    [Fact]
    public void NeedForSpeedHalvesPlayerProductionOnceThoughTowersWaitForTheUI()
    {
        // Until the UI's info holder wakes, towers retry their set-up every frame.
        GameObject holder = null;
        // The holder is looked up first, then DomeInfoHolder is reset, so the towers cannot finish
        // their set-up while the level starts in NEED_FOR_SPEED mode.
        Level(() => { holder = GameObject.Find("DomeInfoHolder"); DomeInfoHolder.ResetDomeHolder(); }, global::Level.LevelMode.NEED_FOR_SPEED);
        Assert.False(player._inited);
        // Waking the holder by hand lets the next frames' retries succeed.
        holder.SendMessage("Awake");
        // 0.1 s at 0.04 s is 3 frames, enough for the retry to run.
        Run(0.1f, 0.04f);
        Assert.True(player._inited);
        // A single value checks that the halving was applied once, although set-up was retried
        // over several frames.
        Assert.Equal(1f, player.defaultProduceOneUnitTime);
    }

    [Fact]
    public void DragFromAPlayerTowerSendsAShareOfItsUnits()
    {
        Level();
        // Find on the transform reaches the balance object even while it is inactive.
        GameObject balance = GameObject.Find("UI").transform.Find("AttackBalance").gameObject;
        Drag(player, a.transform.position + new Vector3(2, 0, 2), () => {
            Assert.True(balance.active);
            // "x2" matches the twice-over ratio the capture tests use for MELEE against SHOOTING.
            Assert.Equal("x2", balance.GetComponent<UILabel>().text);
        });
        SquadBS squad = Assert.Single(Squads(P));
        // The player starts with 10, so the squad takes the rounded share and the tower keeps 10 -
        // sent.
        float sent = Mathf.Round(10 * ConstantsData.UnitsPart);
        Assert.Equal(sent, squad.Units);
        Assert.Equal(10 - sent, player.Units);
        Assert.False(balance.active);
        var units = squad.GetUnitList().Cast<GameObject>().ToList();
        // One soldier object per unit in the squad.
        Assert.Equal((int)sent, units.Count);
        // The first soldier wears the player's melee material, which shows owner and type reached
        // the soldiers.
        Assert.Equal("MeleeUnitUserMat", units[0].transform.Find("Body").renderer.material.name);
        var counter = (SquadTooltippBS)UnityEngine.Object.FindObjectOfType(typeof(SquadTooltippBS));
        // Concatenating with an empty string formats the float count as the tooltip does, e.g. 5
        // becomes "5".
        Assert.Equal(string.Empty + sent, counter._txt.text);
    }

    [Fact]
    public void DragIsRefusedThroughAWallOrThorns()
    {
        Level();
        // Placed on the path from the player to a, which the destroyer and boss tests also use.
        GameObject wall = Obstacle("Wall", new Vector3(-40, 0, 10));
        Drag(player, a.transform.position + new Vector3(2, 0, 2));
        Assert.Empty(Squads(P));
        // Renaming the same sphere checks that a thorns name also refuses the drag.
        wall.name = "thorns_1";
        Drag(player, a.transform.position + new Vector3(2, 0, 2));
        Assert.Empty(Squads(P));
    }

    [Fact]
    public void AFriendlySquadMergesAndItsSoldiersWalkIn()
    {
        // a is the player's and capped at 5, so it cannot breed and any gain comes from the merge
        // alone.
        Level(() => { a.defaultOwner = P; a.defaultMaxUnits = 5; });
        SquadBS squad = Send(player, a);
        float sent = squad.Units;
        Run(12f, 0.04f);
        // Unity's equality makes a destroyed squad compare equal to null.
        Assert.True(squad == null);
        Assert.Equal(5 + sent, a.Units);
        // No UnitBS remains, so every soldier walked into the tower and was removed.
        Assert.Empty(GameObject.FindObjectsOfType(typeof(UnitBS)));

        // Into a teleport (no tower) the soldiers walk to where their squad stands.
        squad = Send(player, a);
        // With no tower the soldiers' goal is the squad's own position.
        squad.WalkInDome(null);
        Run(3f, 0.04f);
        Assert.Empty(GameObject.FindObjectsOfType(typeof(UnitBS)));
    }

    [Fact]
    public void ADefenceThatHoldsKeepsItsSurvivors()
    {
        // AIR defends twice over against MELEE: 20 x 2 - 5 x 1 = 35, so 17 units remain.
        Level(() => {
            // The enemy is moved within reach, raised to 20 and stops firing, so only the defence
            // formula decides the fight.
            Place(enemy, -40, 0);
            enemy.defaultUnits = enemy.defaultMaxUnits = 20;
            enemy.defaultBulletType = BulletData.BulletType.NONE;
        });
        SquadBS squad = Send(player, enemy);
        // Half of the player's 10.
        Assert.Equal(5, squad.Units);
        Run(3f, 0.04f);
        Assert.Equal(E, enemy.Owner);
        Assert.Equal(17, enemy.Units);
        // The beaten squad is gone, leaving the tower with 35 / 2 rounded down = 17.
        Assert.Empty(Squads(P));
    }

    [Fact]
    public void ACaptureGivesTheTowerItsSurvivorsAndTheFirstCaptureBonus()
    {
        // MELEE attacks SHOOTING twice over: 5 x 1 - 5 x 2 = -5, so 2 attackers survive; the first capture adds 5,
        // and 1 more with the first-capture research. The captured towers have no room to breed, so only what the
        // fights give is counted.
        NUserData.GetInstance().AddLabItem("unitFC", 1);
        // b is moved nearer and made AIR for the second attack; both neutrals get a cap of 0 so
        // their counts change only by fights.
        Level(() => { Place(b, -20, 0); b.defaultType = SquadData.SquadType.AIR; a.defaultMaxUnits = b.defaultMaxUnits = 0; });
        Send(player, a);
        Run(10f, 0.04f);
        Assert.Equal(P, a.Owner);
        // 2 survivors + 5 first-capture bonus + 1 from the research = 8.
        Assert.Equal(8, a.Units);
        // Cleared by the first capture, so the next one earns no bonus.
        Assert.False(DomeAttackBS.first_player_capture);
        // SHOOTING attacks AIR twice over; no bonus for a second capture.
        float sent = Send(a, b).Units;
        Run(6f, 0.04f);
        Assert.Equal(P, b.Owner);
        // For example 4 sent SHOOTING units: (4 x 2 - 5) / 2 = 1.5, rounded down to 1.
        Assert.Equal(Mathf.Floor((sent * 2 - 5) / 2), b.Units);
    }

    [Fact]
    public void AnEnemyCaptureGetsNoneOfThePlayersLabBonus()
    {
        // AIR attacks MELEE twice over: 5 x 1 - 5 x 2 = -5, so 2 attackers survive, whatever the player's defAir.
        UserDataStorage.AddActiveLabItem("defAir", 3);
        // b cannot breed, so its count is only what the fight leaves.
        Level(() => b.defaultMaxUnits = 0);
        Send(enemy, b);
        Run(10f, 0.04f);
        Assert.Equal(E, b.Owner);
        // The same 2 as with no lab items, so the player's defAir upgrade does not reach an enemy
        // capture.
        Assert.Equal(2, b.Units);
    }

    [Fact]
    public void HostileSquadsClashAndOnlyTheStrongerGoesOn()
    {
        // AIR beats MELEE: 5 x 1 - 5 x 2 = -5, so the enemy squad goes on with 5 / 2 = 2 units.
        Level(() => { Place(enemy, -20, 0); Place(a, 0, 50); Place(b, 0, -50); });
        // Both squads leave at once towards each other with the neutrals moved well aside, so they
        // meet on the way.
        SquadBS mine = Send(player, enemy), theirs = Send(enemy, player);
        Run(4f, 0.04f);
        Assert.True(mine == null);
        Assert.Equal(2, theirs.Units);
        // The soldier list is trimmed along with the count.
        Assert.Equal(2, theirs.GetUnitList().Count);
        // The single tooltip left belongs to the surviving squad.
        Assert.Equal("2", ((SquadTooltippBS)UnityEngine.Object.FindObjectOfType(typeof(SquadTooltippBS)))._txt.text);
    }

    [Fact]
    public void FriendlySquadsPassEachOther()
    {
        Level(() => { a.defaultOwner = P; Place(a, -20, 0); Place(b, 0, 50); });
        // a now belongs to the player and sends back toward it, so two friendly squads cross.
        SquadBS one = Send(player, a), two = Send(a, player);
        float u1 = one.Units, u2 = two.Units;
        Run(4f, 0.04f);
        // Unchanged counts after crossing show no fight took place.
        Assert.Equal(u1, one.Units);
        Assert.Equal(u2, two.Units);
    }

    [Fact]
    public void TheEnemySendsASquadAtATowerItCanTake()
    {
        // AI on, default mode and towers.
        Level(ai: true);
        Run(2.5f, 0.04f);
        // After 2.5 s the enemy has sent exactly one squad, of its own AIR type.
        SquadBS squad = Assert.Single(Squads(E));
        Assert.Equal(SquadData.SquadType.AIR, squad.Type);
        // The enemy's count has dropped, showing the units left the tower.
        Assert.True(enemy.Units < 11);
        Run(12f, 0.04f);
        // Twelve more seconds let the squad reach and take neutral b.
        Assert.Equal(E, b.Owner);
    }

    [Fact]
    public void TheEnemyReinforcesAWeakTowerWhenItCanTakeNothing()
    {
        // 5 AIR units beat neither 11 MELEE (5 x 2 - 11) nor 5 SHOOTING (5 - 5 x 2); tower B keeps 1.
        Level(() => { b.defaultOwner = E; b.defaultUnits = b.defaultMaxUnits = 1; enemy.defaultMaxUnits = 10; }, ai: true);
        // b is an enemy tower kept at 1, and the enemy's cap is 10, so no attack can win and the
        // AI sends to b instead.
        Run(2.5f, 0.04f);
        SquadBS squad = Assert.Single(Squads(E));
        // A z below -1 is what the test takes as the squad heading toward b.
        Assert.True(squad.transform.position.z < -1);
        Run(7.5f, 0.04f);
        Assert.True(squad == null);
        // The squad merged and b grew past 1.
        Assert.True(b.Units > 1);
        Assert.Equal(P, player.Owner);
        // The player's and a's owners are unchanged, so neither was attacked.
        Assert.Equal(N, a.Owner);
    }

    [Fact]
    public void InChessEachSideMovesOnlyOnItsTurn()
    {
        // Chess mode with the AI on.
        Level(mode: global::Level.LevelMode.CHESS, ai: true);
        Run(3f, 0.04f);
        // Three seconds pass without an enemy squad while it is not the enemy's turn.
        Assert.Empty(Squads(E));
        ChessModeTimer.SwitchTurn();
        // 0.2 s after the switch the enemy has moved once.
        Run(0.2f, 0.04f);
        Assert.Single(Squads(E));
        Drag(player, a.transform.position + new Vector3(2, 0, 2));
        // On the enemy's turn the player's drag sends nothing.
        Assert.Empty(Squads(P));
    }

    [Fact]
    public void ThornsKillGroundSquadsButNotAirSquads()
    {
        // The enemy is moved so its path to a crosses the second thorns; a is made MELEE.
        Level(() => { Place(enemy, 10, 20); a.defaultType = SquadData.SquadType.MELEE; });
        Obstacle("thorns", new Vector3(-40, 0, 10)).AddComponent<CollisionKiller>();
        Obstacle("thorns", new Vector3(-5, 0, 20)).AddComponent<CollisionKiller>();
        SquadBS ground = Send(player, a);
        Run(6f, 0.04f);
        // The player's MELEE squad dies in the thorns and a stays neutral.
        Assert.True(ground == null);
        Assert.Equal(N, a.Owner);
        Assert.Equal(E, ChessModeTimer.owner);
        // The enemy's AIR squad crosses the same thorns and takes a.
        Send(enemy, a);
        Run(6f, 0.04f);
        Assert.Equal(E, a.Owner);
    }

    [Fact]
    public void DestroyersRemoveSquadsAndSoldiers()
    {
        Level();
        // The destroyer sits on the path from the player to a.
        Obstacle("Edge", new Vector3(-40, 0, 10)).AddComponent<CollisionDestroyer>();
        SquadBS squad = Send(player, a);
        Run(6f, 0.04f);
        Assert.True(squad == null);
        // Soldiers go with their squad; none are left.
        Assert.Empty(GameObject.FindObjectsOfType(typeof(UnitBS)));
        // The pit has no component; being a child of an object named "Destoyers" is enough for it
        // to act as a destroyer.
        Obstacle("Pit", new Vector3(40, 0, -10)).transform.parent = new GameObject("Destoyers").transform;
        squad = Send(enemy, b);
        Run(6f, 0.04f);
        Assert.True(squad == null);
        // b stays neutral, so the destroyed squad never arrived.
        Assert.Equal(N, b.Owner);
    }

    /// <summary>
    /// Builds a boss standing where its target is, with health set in both fields, a health-bar
    /// child with a filled sprite and a trigger body of radius 4 whose CollisionKiller names the
    /// boss as killer, so a squad touching it dies and its units count as damage.
    /// </summary>
    static BossWalkerBS Boss(Vector3 pos, int health)
    {
        GameObject boss = new GameObject("Boss");
        boss.transform.position = pos;
        boss.AddComponent<NavMeshAgent>();
        BossWalkerBS w = boss.AddComponent<BossWalkerBS>();
        w._nma = boss.GetComponent<NavMeshAgent>();
        w._animation = boss.AddComponent<Animation>();
        w._target = new GameObject("BossTarget").transform;
        w._target.position = pos;
        w.max_health = w.max_health_in_mode = health;
        GameObject bar = new GameObject("HealthBar");
        bar.transform.parent = boss.transform;
        w.health_bar = bar.AddComponent<HealthPositionScript>();
        w.health_bar.fill = bar.AddComponent<UIFilledSprite>();
        GameObject hit = Obstacle("BossBody", pos, 4);
        hit.transform.parent = boss.transform;
        hit.AddComponent<CollisionKiller>()._killer = boss;
        return w;
    }

    [Fact]
    public void TheBossTakesAReachingSquadsUnitsAsDamage()
    {
        Level();
        BossWalkerBS boss = Boss(new Vector3(-40, 0, 10), 100);
        SquadBS squad = Send(player, a);
        Run(6f, 0.04f);
        Assert.True(squad == null);
        // 100 - 5 units = 95, and the bar fills 95 / 100 = 0.95.
        Assert.Equal(95, boss.health);
        Assert.Equal(0.95f, boss.health_bar.fill.fillAmount, 3);
        // The squad never reached a.
        Assert.Equal(N, a.Owner);
    }

    [Fact]
    public void KillingTheBossWinsItsMode()
    {
        Level(mode: global::Level.LevelMode.KILL_THE_BOSS);
        // Health 5 equals one full squad, so one hit kills the boss.
        BossWalkerBS boss = Boss(new Vector3(-40, 0, 10), 5);
        Send(player, a);
        Run(4f, 0.04f);
        Assert.Equal(0, boss.health);
        // In KILL_THE_BOSS mode the kill alone marks the level as won.
        Assert.True(CurrentLevelData.current.victory);
        Assert.False(boss.health_bar.gameObject.active);
        // 7 s in 0.1 s frames (70 frames) before the boss object is gone.
        Run(7f, 0.1f);
        Assert.True(boss == null);
    }
}
