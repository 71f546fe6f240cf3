// The host's part: the prefabs a level loads and one level scene, built in code (Unity would load them from
// its scene and prefab files). Used by Program and by the tests.
using System;
using UnityEngine;

public static class LevelScene
{
    /// <summary>Registers the prefabs that the level's scripts load by path (Host.Prefab).</summary>
    public static void RegisterPrefabs()
    {
        GameObject squad = Asset("SquadPref");
        SquadBS s = squad.AddComponent<SquadBS>();
        squad.AddComponent<SphereCollider>().radius = 2;
        squad.AddComponent<Rigidbody>().useGravity = false;
        s.meleePref = Unit("Melee");
        s.shootingPref = Unit("Shooting");
        s.airPref = Unit("Air");
        s.death_prefab = Effect("UnitDeath");
        s.battleSmokePrefab = Effect("BattleSmoke");
        GameObject number = Asset("SquadNumber");
        number.AddComponent<SquadTooltippBS>()._txt = number.AddComponent<UILabel>();
        Host.Prefab("Prefabs/SquadNumber", number);
        s.tfPrefub = number;
        Host.Prefab("Prefabs/SquadPref", squad);

        GameObject bullet = Asset("Bullet");
        BulletBS b = bullet.AddComponent<BulletBS>();
        bullet.AddComponent<SphereCollider>().isTrigger = true;
        b.garbage = b.cactus = b.hydrant = Effect("BulletBody");
        b.garbage_eff = b.cactus_eff = b.hydrant_eff = Effect("BulletSplash");
        Host.Prefab("Prefabs/Bullet", bullet);

        GameObject info = Asset("DomeInfoPref");
        info.AddComponent<DomeInfoBS>()._txt = info.AddComponent<UILabel>();
        Host.Prefab("Prefabs/DomeInfoPref", info);
    }

    /// <summary>A prefab root, built inactive so that nothing on it wakes before it becomes an asset.</summary>
    static GameObject Asset(string name)
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        return go;
    }

    /// <summary>Missing art: the blank placeholder Resources.Load answers.</summary>
    static GameObject Effect(string path)
    {
        return (GameObject)Resources.Load("Effects/" + path);
    }

    /// <summary>A soldier prefab ("UnitPref", the name CollisionDestroyer knows) with a body and its clips.</summary>
    static GameObject Unit(string type)
    {
        GameObject unit = Asset("UnitPref");
        unit.AddComponent<SphereCollider>();
        UnitBS u = unit.AddComponent<UnitBS>();
        u.anim = unit.AddComponent<Animation>();
        Child("Body", unit.transform, Vector3.zero).AddComponent<Renderer>();
        Host.Prefab("Prefabs/Units/" + type, unit);
        return unit;
    }

    /// <summary>
    /// Builds a level scene and loads it (its name's third '_' part is the level number): under "Domes" a player
    /// tower (MELEE) on the left, a neutral SHOOTING one near it, a neutral MELEE one near the enemy tower (AIR, with
    /// a cannon) on the right; cameras, ground, managers, and the UI (LevelUI.Build).
    /// </summary>
    public static void Build(string sceneName)
    {
        Host.Scene(sceneName, Objects);
        Application.LoadLevel(sceneName);
    }

    static void Objects()
    {
        Transform domes = new GameObject("Domes").transform;
        Tower(domes, new Vector3(-60, 0, 0), SquadData.OwnerType.PLAYER, SquadData.SquadType.MELEE, 10);
        Tower(domes, new Vector3(-20, 0, 20), SquadData.OwnerType.NEUTRAL, SquadData.SquadType.SHOOTING, 5);
        Tower(domes, new Vector3(20, 0, -20), SquadData.OwnerType.NEUTRAL, SquadData.SquadType.MELEE, 5);
        Tower(domes, new Vector3(60, 0, 0), SquadData.OwnerType.ENEMY, SquadData.SquadType.AIR, 10).defaultBulletType = BulletData.BulletType.SPLASH;

        // The main camera looks straight down on the ground (y = 0) and shows 213 x 120 of it.
        Camera main = new GameObject("MainCamera").AddComponent<Camera>();
        main.orthographic = true;
        main.orthographicSize = 60;
        main.transform.position = new Vector3(0, 100, 0);
        main.transform.rotation = Quaternion.Euler(90, 0, 0);
        GameObject plane = new GameObject("Plane");
        plane.AddComponent<BoxCollider>().size = new Vector3(400, 1, 400);
        plane.transform.position = new Vector3(0, -0.5f, 0);

        new GameObject("AIManager").AddComponent<NAIManager>();
        GameObject scripts = new GameObject("MainLevelScripts");
        scripts.AddComponent<LevelInitiator>();

        GameObject ui = LevelUI.Build();
        Child("DomeInfoHolder", ui.transform, Vector3.zero).AddComponent<DomeInfoHolder>();
        GameObject balance = Child("AttackBalance", ui.transform, Vector3.zero);
        balance.AddComponent<AttackBalancePicture>()._txt = balance.AddComponent<UILabel>();
        // Last, so that the loading panel has started before the scene is marked loaded.
        new GameObject("LoadLevel").AddComponent<LoadLevelScript>();
    }

    /// <summary>
    /// A tower ("NeutralDomePref") with what DomeBehaviourScript looks up: a model per type with its body and cannon
    /// mount, the wall, the text holder and the drag arrow.
    /// </summary>
    public static DomeBehaviourScript Tower(Transform domes, Vector3 pos, SquadData.OwnerType owner, SquadData.SquadType type, float units)
    {
        GameObject t = Child("NeutralDomePref", domes, pos);
        SphereCollider c = t.AddComponent<SphereCollider>();
        c.radius = 4;
        c.isTrigger = true;
        foreach (string model in new[] { "BunkerTowerGray", "BeaconTowerGray", "ControlTowerGray" }) {
            Transform m = Child(model, t.transform, pos).transform;
            Child("Body", m, pos).AddComponent<Renderer>();
            Child("TowerHolder", m, pos + new Vector3(0, 6, 0));
        }
        Child("DomeWall", t.transform, pos);
        Child("DomeText", t.transform, pos);
        Child("Arrow_cursor", Child("arrow", t.transform, pos).transform, pos).AddComponent<Renderer>();
        DomeBehaviourScript d = t.AddComponent<DomeBehaviourScript>();
        d.defaultOwner = owner;
        d.defaultType = type;
        d.defaultUnits = units;
        d.defaultMaxUnits = 30;
        return d;
    }

    static GameObject Child(string name, Transform parent, Vector3 pos)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent;
        go.transform.position = pos;
        return go;
    }
}
