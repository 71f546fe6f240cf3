using UnityEngine;

/// <summary>
/// While the player drags toward a hostile tower, shows by its info panel what one attacking
/// unit is worth against one defender: the attacker's type bonus over the defender's type bonus
/// times the tower's defence, e.g. "x2" in green, "x0.5" in red.
/// </summary>
public class AttackBalancePicture : MonoBehaviour
{
    static AttackBalancePicture _instance;

    public UILabel _txt;
    public Vector3 offset = new Vector3(0, 30, 0);

    void Awake()
    {
        _instance = this;
        gameObject.active = false;
    }

    public static void Show(GameObject dome, Vector3 pos, SquadData.SquadType attacker, SquadData.SquadType defender, float defence)
    {
        if (_instance == null) return;
        int priority = NAIManager.TypePriority(attacker, defender);
        float balance = (priority == 1 ? 2f : 1f) / ((priority == -1 ? 2f : 1f) * defence);
        _instance.gameObject.active = true;
        _instance.transform.position = pos + _instance.offset;
        _instance._txt.text = "x" + balance;
        _instance._txt.color = balance > 1f ? Color.green : balance < 1f ? Color.red : Color.white;
    }

    public static void Hide()
    {
        if (_instance != null) _instance.gameObject.active = false;
    }
}
