/// <summary>
/// Game-wide numbers: the daily bonus in crystals and the upgrade coefficients of the constants table.
/// </summary>
public class GameConstantsBase
{
    public int dailyBonus = 10;

    public float GetCoef(string id)
    {
        return ConstantsData.GetValue(id);
    }
}
