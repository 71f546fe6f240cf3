using UnityEngine;

/// <summary>
/// A squad's unit counter, in its owner's colour. SquadBS may write other text into _txt (an
/// attack balance); UpdateData puts the count back.
/// </summary>
public class SquadTooltippBS : MonoBehaviour
{
    public UILabel _txt;

    SquadData _data;

    void SetData(SquadData data)
    {
        _data = data;
        _txt.color = DomeInfoBS.OwnerColor(data.Owner);
        UpdateData();
    }

    public void UpdateData()
    {
        _txt.text = string.Empty + _data.Units;
    }

    /// <summary>Hides every counter on the scene, as when a level movie starts.</summary>
    public static void HideAllTooltips()
    {
        foreach (SquadTooltippBS t in FindObjectsOfType(typeof(SquadTooltippBS)))
            t.gameObject.SetActiveRecursively(false);
    }
}
