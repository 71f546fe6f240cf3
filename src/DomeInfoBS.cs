using UnityEngine;

/// <summary>
/// A tower's info panel: the tower's units, in its owner's colour, kept up to date each frame.
/// </summary>
public class DomeInfoBS : MonoBehaviour
{
    public UILabel _txt;

    DomeData _data;

    void Connect(DomeData data)
    {
        _data = data;
        Show();
    }

    void Update()
    {
        Show();
    }

    void Show()
    {
        _txt.text = string.Empty + Mathf.FloorToInt(_data.Units);
        _txt.color = OwnerColor(_data.Owner);
    }

    /// <summary>Blue for the player, red for the enemy, white for neutral.</summary>
    public static Color OwnerColor(SquadData.OwnerType owner)
    {
        switch (owner)
        {
            case SquadData.OwnerType.PLAYER: return new Color(0.2f, 0.5f, 1f);
            case SquadData.OwnerType.ENEMY: return Color.red;
            default: return Color.white;
        }
    }
}
