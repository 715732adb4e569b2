using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Inspector-tuned player settings; OptionsRoot.BindOptions binds them, so consumers inject them.
/// </summary>
public class PlayerOptions : BaseOptions
{
    [Header("Stats Options")] 
    public List<PlayerLevelInfo> PlayerLevelInfos;
    public List<CampStatsUpgradingStages> CampStatsUpgradingStages;
    public List<WeaponInfo> Weapons;
    public float CoinHpReairValue;

    [Header("Damage Options")] 
    public float DamageHitRadius;
    public float EnemyAttackRadius;
    public float EnemyFollowRadius;
    public float AttackRangeRadiusRatio;

    [Header("Moving Options")]
    public float AccelerationSpeed;
    public float DirectionChangingSpeed;
    
    [Header("Aiming Options")]
    public float AimingSpeed;
    
    [Header("Currency Options")] 
    public int DefaultGoldAmount;
    /// <summary>
    /// X and Y form a pair of integer bounds for the coin payment step; nothing in the game reads
    /// them.
    /// </summary>
    public Vector2Int MinMaxPayCoinStep;
    public float PayCoinSpeed;
    public float PayCoinDelay;
    public float DeathDelay;
    
    [Header("References")]
    public Transform InitCurrencyPoint;
    public Transform CoinsTargetPoint;
	public Transform RespawnPoint;

    [Header("Camp Upgrade Options")]
    public UpgradeStatsInfo HpCampUpgradeStatsInfo = new UpgradeStatsInfo();
    public UpgradeStatsInfo DmgCampUpgradeStatsInfo = new UpgradeStatsInfo();
    public UpgradeStatsInfo CampPayStreakUpgradeStatsInfo = new UpgradeStatsInfo();
    public RepairStatsInfo MoneyCampRepairStatsInfo = new RepairStatsInfo();

    [Header("Hero References")]
    public Transform PlayerHead;
    /// <summary>
    /// The hero's transform, which collected coins fly to.
    /// </summary>
    public Transform Transform;

    [Header("Hero Options")]
    /// <summary>
    /// Above zero, the hero shows its attack range marker.
    /// </summary>
    public int AttackRangeLevel;
    /// <summary>
    /// The level past which a weapon cannot be upgraded.
    /// </summary>
    public int PlayerMaxLevel;

    [Header("Tower Options")]
    public float damagePerShoot;
    /// <summary>
    /// Seconds between two shots of every tower, added to each tower's own reload time.
    /// </summary>
    public float shootDelayPerShoot;
    public float attackRange;
    public float bulletSpeed;

    [Header("Camp Placing Options")]
    public Vector3 CampInitialPosition;
    public Vector3 CampInitialRotation;
    public SimulationData SimulationData = new SimulationData();
    /// <summary>
    /// Set while the player moves the camp; cleared each time the camp registers.
    /// </summary>
    public bool isCampMoved;

    private const string CampPlacedKey = "CampInitiallyPlaced";
    private const string CampPositionKey = "CampPosition";
    private const string CampRotationKey = "CampRotation";
    private const string StarterPackBoughtKey = "StarterPackBought";

    /// <summary>
    /// Whether the starter pack has been granted; kept in PlayerPrefs, so it is granted once.
    /// </summary>
    public bool StarterPackBought
    {
        get => PlayerPrefs.GetInt(StarterPackBoughtKey, 0) == 1;
        set
        {
            PlayerPrefs.SetInt(StarterPackBoughtKey, value ? 1 : 0);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// The camp's saved pose; before any save, the initial pose set here.
    /// </summary>
    public void GetCampSavedPositionAndRotation(out Vector3 position, out Quaternion rotation)
    {
        position = LoadVector(CampPositionKey, CampInitialPosition);
        rotation = Quaternion.Euler(LoadVector(CampRotationKey, CampInitialRotation));
    }

    public void SaveCampPositionAndRotation(Transform campTransform)
    {
        SaveVector(CampPositionKey, campTransform.position);
        SaveVector(CampRotationKey, campTransform.rotation.eulerAngles);
        PlayerPrefs.Save();
    }

    public bool IsCampInitiallyPlaced() => PlayerPrefs.GetInt(CampPlacedKey, 0) == 1;

    public void SetCampInitiallyPlaced()
    {
        PlayerPrefs.SetInt(CampPlacedKey, 1);
        PlayerPrefs.Save();
    }

    private static Vector3 LoadVector(string key, Vector3 defaultValue) => new Vector3(
        PlayerPrefs.GetFloat(key + "X", defaultValue.x),
        PlayerPrefs.GetFloat(key + "Y", defaultValue.y),
        PlayerPrefs.GetFloat(key + "Z", defaultValue.z));

    private static void SaveVector(string key, Vector3 value)
    {
        PlayerPrefs.SetFloat(key + "X", value.x);
        PlayerPrefs.SetFloat(key + "Y", value.y);
        PlayerPrefs.SetFloat(key + "Z", value.z);
    }

    public override void OnBinding(strange.extensions.injector.api.ICrossContextInjectionBinder injectionBinder)
    {
    }
}
