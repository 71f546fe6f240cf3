using UnityEngine;

/// <summary>
/// A soldier of a squad. It wears its owner's colours, plays the run, hit and victory clips the
/// squad asks for, and when the squad walks into a tower or a teleport it leaves the squad and
/// walks there itself; at a tower it reports to the squad with UnitInPlace.
/// </summary>
public class UnitBS : MonoBehaviour
{
    public Vector3 defaultPosition;
    public DomeBehaviourScript parent_dome;
    public SquadBS squad;
    public GameObject death_prefab;
    public Animation anim;

    /// <summary>Walking speed on the way in.</summary>
    public float speed = 10f;

    Transform _target;
    bool _to_dome;

    public void MeleeSetOwnerView(SquadData.OwnerType owner)
    {
        SetOwnerView("Melee", owner);
    }

    public void ShootingSetOwnerView(SquadData.OwnerType owner)
    {
        SetOwnerView("Shooting", owner);
    }

    public void AirSetOwnerView(SquadData.OwnerType owner)
    {
        SetOwnerView("Air", owner);
    }

    /// <summary>Every renderer takes the type's material for the owner, as towers do, e.g. "MeleeUnitUserMat".</summary>
    void SetOwnerView(string prefix, SquadData.OwnerType owner)
    {
        Material mat = Resources.Load(prefix + "Unit" + (owner == SquadData.OwnerType.PLAYER ? "User" : "Enemy") + "Mat", typeof(Material)) as Material;
        foreach (Renderer r in gameObject.GetComponentsInChildren<Renderer>())
            r.material = mat;
    }

    /// <summary>Leaves the death effect where it falls and disappears.</summary>
    public void Kill()
    {
        Instantiate(death_prefab, transform.position, transform.rotation);
        Destroy(gameObject);
    }

    void WalkInDome(Transform dome)
    {
        Walk(dome, true);
    }

    void WalkInTeleport(Transform teleport)
    {
        Walk(teleport, false);
    }

    /// <summary>
    /// The soldier leaves the squad, which drops out of the way once its units walk in, and goes
    /// on by itself.
    /// </summary>
    void Walk(Transform target, bool to_dome)
    {
        transform.parent = null;
        _target = target;
        _to_dome = to_dome;
        StartRunAnimation();
    }

    void Update()
    {
        if (_target == null || PauseBS.Pause) return;
        Vector3 to = _target.position;
        to.y = transform.position.y;
        float dist = Vector3.Distance(transform.position, to);
        float step = speed * Time.deltaTime;
        if (dist > step)
        {
            transform.position += (to - transform.position) * (step / dist);
            return;
        }
        // The squad may be gone already: it removes itself 3 s after walking in.
        if (_to_dome && squad != null) squad.UnitInPlace();
        Destroy(gameObject);
    }

    void StartRunAnimation()
    {
        anim.CrossFade("Run");
    }

    void StartHitAnimation()
    {
        anim.CrossFade("Hit");
    }

    void StartVictoryAnimation()
    {
        anim.CrossFade("Victory");
    }
}
