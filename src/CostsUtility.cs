using System;

/// <summary>
/// Prices of weapon upgrades. Weapons are paid in coins; the price is that of the weapon's saved
/// level (level 0 for a locked weapon, i.e. its unlock price).
/// </summary>
public static class CostsUtility
{
    public static void GetGoldOrGemCost(WeaponInfo info, out CurrencyType type, out int value)
    {
        var savedWeapon = MetaSystems.DataManager.SavedWeaponInfos.Find(weapon => weapon.Id == info.Id);
        int level = savedWeapon?.Level ?? 0;

        type = CurrencyType.Coins;
        value = info.Levels[Math.Clamp(level, 0, info.Levels.Count - 1)].UpradeToNextCost;
    }
}
