using System;

/// <summary>
/// The camp's health as its view keeps it; setting a value changes the camp itself.
/// </summary>
public class CampHealthData
{
    private readonly Func<float> getCurrentHealth;
    private readonly Action<float> setCurrentHealth;
    private readonly Func<float> getMaxHealth;

    public CampHealthData(Func<float> getCurrentHealth, Action<float> setCurrentHealth, Func<float> getMaxHealth)
    {
        this.getCurrentHealth = getCurrentHealth;
        this.setCurrentHealth = setCurrentHealth;
        this.getMaxHealth = getMaxHealth;
    }

    public float CurrentHealth
    {
        get => getCurrentHealth();
        set => setCurrentHealth(value);
    }

    public float MaxHealth => getMaxHealth();

    /// <summary>
    /// Health as a share of the maximum, e.g. 0.5 for 50 of 100; setting it sets the health.
    /// </summary>
    public float CurrentHealthProportion
    {
        get => CurrentHealth / MaxHealth;
        set => CurrentHealth = value * MaxHealth;
    }
}
