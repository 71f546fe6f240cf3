using UnityEngine;

/// <summary>
/// The boss's health bar: the filled part shows health over max_health.
/// </summary>
public class HealthPositionScript : MonoBehaviour
{
    public int max_health;
    public UIFilledSprite fill;

    /// <summary>The given health becomes the new maximum, shown full.</summary>
    public void UpdateMaxHealth(int health)
    {
        max_health = health;
        UpdateHealth(health);
    }

    public void UpdateHealth(int health)
    {
        fill.fillAmount = (float)health / max_health;
    }

    public void Hide()
    {
        gameObject.SetActiveRecursively(false);
    }
}
