using UnityEngine;

/// <summary>
/// Applies the hero's upgrades to the saved progress: weapon levels and unlocked weapons. The
/// caller saves afterwards.
/// </summary>
public static class PlayerManager
{
    /// <summary>
    /// The weapon id of an upgrade that is not a weapon's: the hero's own stage upgrade.
    /// </summary>
    public const string EmptySpaceId = "";

    /// <summary>
    /// Raises the level of the weapon weaponId by one. With EmptySpaceId the upgrade is the hero's
    /// stage, which the caller has already raised, and the stats are only reported.
    /// </summary>
    public static void UpgradePlayerStats(PlayerLevelInfo statsInfo, string weaponId, bool isFromAd)
    {
        string payment = isFromAd ? "rewarded ad" : "coins";

        if (weaponId == EmptySpaceId)
        {
            Debug.Log($"PlayerManager: hero stage {MetaSystems.DataManager.SaveInfo.PlayerUpgradingStage} " +
                      $"({statsInfo?.StatInfos.Count ?? 0} stats) bought with {payment}");
            return;
        }

        var savedWeapons = MetaSystems.DataManager.SavedWeaponInfos;
        var savedWeapon = savedWeapons.Find(weapon => weapon.Id == weaponId);
        if (savedWeapon == null)
        {
            savedWeapon = new SavedWeaponInfo { Id = weaponId };
            savedWeapons.Add(savedWeapon);
        }

        savedWeapon.Level++;
        Debug.Log($"PlayerManager: weapon {weaponId} to level {savedWeapon.Level} with {payment}");
    }

    /// <summary>
    /// Adds the weapon to the saved weapons at level 0 and selects it.
    /// </summary>
    public static void UnlockWeapon(PlayerLevelInfo statsInfo, string weaponId)
    {
        var saveInfo = MetaSystems.DataManager.SaveInfo;
        if (!saveInfo.SavedWeaponInfos.Exists(weapon => weapon.Id == weaponId))
            saveInfo.SavedWeaponInfos.Add(new SavedWeaponInfo { Id = weaponId });

        saveInfo.SelectedWeaponId = weaponId;
    }
}
