using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Inspector-tuned player settings; OnBinding registers nothing, so consumers must reach these
/// fields through the options root rather than by injection.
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
    /// X and Y form a pair of integer bounds for the coin payment step; the code shown does not use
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

    [Header("Camp Popup Stats")]
    public List<float> AirOutputPerSecondValues = new List<float>();
    public List<float> OxygenTankVolumeValues = new List<float>();
    public List<float> CampCapacityValues = new List<float>();
    public List<float> ExtractionTimeValues = new List<float>();
    public List<float> EfficiencyValues = new List<float>();
    public List<float> MiningSpeedValues = new List<float>();

    [Header("Hero References")]
    public Transform PlayerHead;

    public override void OnBinding(strange.extensions.injector.api.ICrossContextInjectionBinder injectionBinder)
    {
    }
}
