/*
 * Keeps the player camp's hit points and shows them on a bar, pulses and reports each hit,
 * dispatches the lose signal at zero, and turns coin payments into repair. Init must run first: it
 * creates the signals, hands every trigger sender the listener and loads current hit points from
 * the saved camp data and the maximum from the stats. Each time hit points change, the coins text
 * is rewritten with the repair price, which is derived from the missing hit points. A payment
 * locks further paying for a delay and sends ten pooled coins to the camp. Each coin that lands
 * adds repair and writes the hit points back into the saved camp data.
 */
using DG.Tweening;
using strange.extensions.signal.impl;
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class PlayerCampView : BaseView, IPlayerCamp
{
    #region Fields

    [Header("References")]
    [SerializeField] HitpointsBar hitpointsBar;
    [SerializeField] Image fillProgress;
    /// <summary>
    /// All senders get the listener in Init; the first entry is the one switched off once both camp
    /// upgrades reach max level.
    /// </summary>
    [SerializeField] List<TriggerEventsSender> triggerEventsSenders;

    /// <summary>
    /// SpawnCampTowerPoints shows one of these per upgrade stage, or all of them once the stage
    /// reaches the count.
    /// </summary>
    [SerializeField] private List<Transform> towerPoints;
    [SerializeField] private Transform payTarget;
    [SerializeField] private Transform damageAnimTransform;

    [SerializeField] private TextMeshPro coinsText;
    [SerializeField] private TextMeshPro levelText;
    [SerializeField] private GameObject repairIcon;
    [SerializeField] private GameObject upgradeIcon;
    [SerializeField] private ParticleSystem healFx;
    [SerializeField] private List<ParticleSystem> upgradeFxs;
    [SerializeField] private Transform upgradeTriggerTransform;
    [SerializeField] private Transform campVisual;
    [SerializeField] private GameObject selectHeroesPopup;
    [SerializeField] private List<CampStatsDataView> spawnedCampDataView;

    [Header("Stats Options")]
    [SerializeField] private CampStatsInfoList campStatsInfo;

    [Header("Animation Options")]
    [SerializeField] float pointShowingTime;
    [SerializeField] float textScalingTime;
    [SerializeField][Space] float damageScalingTime;
    [SerializeField] float damageScalingAmount;
    /// <summary>
    /// Length of the pay lock started by each payment; it is also exposed through PayDelayTime.
    /// </summary>
    [SerializeField][Space] float payDelayTime;

    private const string LevelTextFormat = "Level {0}";
    private float defaultCoinsTextScale;
    /// <summary>
    /// Current hit points are kept at or above 0 by every path and at or below max by
    /// SetCurrentHitPoints; max comes from the HP upgrade stat in UpdateStats.
    /// </summary>
    private float currentHitPoints, maxHitPoints;
    /// <summary>
    /// The running hit pulse, kept so a new hit can end it before starting another.
    /// </summary>
    private Sequence damageSequence;
    protected Sequence payLockingSequence;
    private CampHealthData healthData;
    #endregion

    #region Events

    /// <summary>
    /// Created in Init, so they are null before it runs.
    /// </summary>
    public Signal OnCampUpgradeSignal { get; private set; }
    public Signal OnCampFullHealedSignal { get; private set; }

    #endregion

    #region Properties

    /// <summary>
    /// Starts false and only turns true when a pay lock's interval ends.
    /// </summary>
    public bool IsPayAllowed { get; private set; }
    public bool IsDestroyed { get; private set; }
    public bool IsMaxHitPoints => Mathf.Approximately(currentHitPoints, maxHitPoints);
    public float PayDelayTime => payDelayTime;
    public float CurrentPayStreakValue => GetCurrentPayStreakValue();
    /// <summary>
    /// Built once on first read; its delegates read the live fields, and its setter goes through
    /// SetCurrentHitPoints, so writes are clamped and shown on the bar.
    /// </summary>
    public CampHealthData HealthData => healthData ??= new CampHealthData(() => currentHitPoints, SetCurrentHitPoints, () => maxHitPoints);
    public PlayerCampData PlayerCampData => DataManager.PlayerCampDataObject;
    /// <summary>
    /// The units inside the camp's triggers; a unit that entered twice without leaving is in twice.
    /// </summary>
    public List<ITargetable> TargetsGrabbed { get; } = new List<ITargetable>();
    public Transform CampVisual => campVisual;
    public GameObject SelectHeroesPopup => selectHeroesPopup;
    public CampStatsInfoList CampStatsInfo => campStatsInfo;
    public List<CampStatsDataView> SpawnedCampDataView => spawnedCampDataView;
    /// <summary>
    /// Each camp stat with its name, in the order of CampStatsType.
    /// </summary>
    public Dictionary<CampStatsType, string> CampStatsNamePair { get; } =
        Enum.GetValues(typeof(CampStatsType)).Cast<CampStatsType>().ToDictionary(type => type, type => type.ToString());

    #region DI
    [Inject] public PlayerOptions PlayerOptions { get; set; }
    [Inject] public StatsHelper StatsHelper { get; set; }
    [Inject] public StatesManager StatesManager { get; set; }
    [Inject] public CommonOptions CommonOptions { get; set; }
    [Inject] public PrefabsManager PrefabsManager { get; set; }
    [Inject] public CoinsPool CoinsPool { get; set; }
    [Inject] public DataManager DataManager { get; set; }
    [Inject] public EventsManager EventsManager { get; set; }
    [Inject] public HapticManager HapticManager { get; set; }
    [Inject] public StartStateLoseEffectSignal StartStateLoseEffectSignal { get; set; }
    #endregion

    #endregion

    #region Main Methods
    public void Init(ITriggerEventsListener eventsListener)
    {
        OnCampUpgradeSignal = new Signal();
        OnCampFullHealedSignal = new Signal();

        foreach (var triggerEventsSender in triggerEventsSenders)
            triggerEventsSender.SetCallback(eventsListener);

        UpdateCoinsText();

        defaultCoinsTextScale = coinsText.transform.localScale.x;

        UpdateStats();
    } 

    /// <summary>
    /// The listener gets no more trigger reports from the camp.
    /// </summary>
    public void RemoveEventSentListener(ITriggerEventsListener eventsListener)
    {
        // Only senders whose listener is this one are cleared; others keep theirs.
        foreach (var triggerEventsSender in triggerEventsSenders)
            if (triggerEventsSender.Listener == eventsListener)
                triggerEventsSender.Listener = null;
    }

    /// <summary>
    /// Makes this camp the game's camp and loads its hit points and maximum.
    /// </summary>
    public void ConfigureData(IGameModel gameModel)
    {
        gameModel.PlayerCamp = this;
        UpdateStats();
    }

    /// <summary>
    /// Changes the hit points by the amount, e.g. -25 for a hit of 25, and shows them on the bar. An
    /// attack goes through ApplyDamage (pulse, report, lose at zero); otherwise it heals up to the
    /// maximum.
    /// </summary>
    public void SetHealthBarValue(float changeAmount, bool isAttack)
    {
        // The attack amount is negated, so a change of -25 becomes ApplyDamage(25).
        if (isAttack)
            ApplyDamage(-changeAmount);
        else
            SetCurrentHitPoints(currentHitPoints + changeAmount);

        hitpointsBar.SetProgress(currentHitPoints / maxHitPoints);
    }

    /// <summary>
    /// Drops the grabbed units that have fallen.
    /// </summary>
    public void HandleGrabbedTargets()
    {
        // RemoveAll drops every entry of a fallen unit, so one that entered twice goes in one
        // call.
        TargetsGrabbed.RemoveAll(target => target == null || target.IsDead);
    }

    /// <summary>
    /// The camp comes back at the winner's place, with its stats loaded again.
    /// </summary>
    public void HandleTeleport(SimulationWinner winner)
    {
        campVisual.position = winner.Position;
        ProcessRevive();
    }

    /// <summary>
    /// A positive amount lowers hit points, floored at 0. Neither the bar nor the saved data is
    /// touched here; SetHealthBarValue refreshes the bar after this call.
    /// </summary>
    public void ApplyDamage(float damageAmount)
    {
        currentHitPoints = Mathf.Max(currentHitPoints - damageAmount, 0);

        PlayDamageAnimation();
        UpdateCoinsText();

        // The damage amount is the single item in the event's payload.
        EventsManager.TriggerEvent(CustomEventType.PLAYER_CAMP_DAMAGE_ON_CLICK_ADD_DATA, new object[]
        {
            damageAmount,
        });

        // Every hit that leaves the camp at 0 dispatches the lose signal, including hits on a camp
        // already at 0.
        if (currentHitPoints <= 0)
            ProcessLose();
    }

    public void ProcessStateWin()
    {
        IsPayAllowed = false;
    }

    public void ProcessRevive() =>
        UpdateStats();

    public void UpdateStats()
    {
        // Saved hit points are read back as they are, without clamping to the new maximum.
        currentHitPoints = DataManager.PlayerCampDataObject.CurrentHitPoints;
        maxHitPoints = StatsHelper.GetCurrentStatValue(ReferenceRepository.HpCampUpgradeStatsInfo);
        hitpointsBar.SetProgress(currentHitPoints / maxHitPoints);
        UpdateCoinsText();
    }

    public void SetSavedSplinePosition(double splinePosition)
    {
        foreach (var triggerEventsSender in triggerEventsSenders)
            triggerEventsSender.SetSavedSplinePosition(splinePosition);
    }

    /// <summary>
    /// With three points, stage 1 shows only index 1; a stage of 3 or more shows all three.
    /// </summary>
    public void SpawnCampTowerPoints()
    {
        int currentTowerStage = GetCurrentCampUpgradingStage();
        if (currentTowerStage >= towerPoints.Count)
        {
            foreach (var towerPoint in towerPoints)
                towerPoint.gameObject.SetActive(true);
        }
        else
        {
            for (int i = 0; i < towerPoints.Count; i++)
                towerPoints[i].gameObject.SetActive(i == currentTowerStage);
        }
    }
    #endregion

    #region Other Methods
    public void StartCoinPayingSequence(int payAmount)
    {
        // The lock runs alongside the coin jumps, so the repair icon is hidden while they fly.
        LockPaymentForTime(payDelayTime);

        int paidCount = 0;
        // The price is split across ten coins with integer division, at least 1 a coin, so the
        // running total can fall short of the full price. For example, a price of 95 gives pieces
        // of 9, and after all ten coins the total is 90.
        int coinPieceAmount = Math.Max(1, GetCurrentFullHpRepairPrice() / 10);
        // The coin value is computed once from the price at the start, so repair during the flight
        // doesn't change it.
        for (int i = 0; i < 10; i++)
        {
            Transform coinTransform = CoinsPool.GetObject().transform;

            coinTransform.position = PlayerOptions.Transform.position;

            // Coins leave 0.02 s apart, the last 0.18 s after the first, and each makes a single
            // 0.5 s jump.
            coinTransform.DOJump(payTarget.position, 0.5f, 1, 0.5f)
                .SetDelay(i * 0.02f)
                .OnComplete(() =>
                {
                    // A coin whose object is inactive when its jump ends is neither returned to
                    // the pool nor counted.
                    if (coinTransform.gameObject.activeSelf)
                    {
                        CoinsPool.ReturnToPool(coinTransform.gameObject);

                        // paidCount is shared by all ten callbacks and never exceeds payAmount.
                        paidCount += coinPieceAmount;
                        if (paidCount > payAmount) paidCount = payAmount;
                        ProcessCoinPaid(paidCount);
                    }
                });
        }
    }

    protected virtual void LockPaymentForTime(float time)
    {
        // The first callback turns paying off and the last turns it back on after the interval.
        payLockingSequence = DOTween.Sequence()
            .AppendCallback(() =>
            {
                IsPayAllowed = false;

                VisualizePaymentLock(IsPayAllowed);
            })
            .AppendInterval(time)
            .AppendCallback(() =>
            {
                IsPayAllowed = true;

                VisualizePaymentLock(IsPayAllowed);
            });
    }

    /// <summary>
    /// The repair icon shows only while coins can be paid.
    /// </summary>
    protected virtual void VisualizePaymentLock(bool isPayAllowed)
    {
        repairIcon.SetActive(isPayAllowed);
    }

    public void SetFillProgressValue(float value)
    {
        fillProgress.fillAmount = value;
    } 

    public void UpdateUpgradeButtonState()
    {
        // Nothing changes unless both the damage and HP upgrades are at max level, and nothing is
        // turned back on here.
        if (StatsHelper.CheckIsMaxLevelHasBeenReached(ReferenceRepository.DmgCampUpgradeStatsInfo) &&
            StatsHelper.CheckIsMaxLevelHasBeenReached(ReferenceRepository.HpCampUpgradeStatsInfo))
        {
            upgradeIcon.SetActive(false);
            triggerEventsSenders[0].enabled = false;
            triggerEventsSenders[0].DisableTrigger();

            foreach (var upgradeFx in upgradeFxs)
                upgradeFx.gameObject.SetActive(false);
        }
    }
    #endregion

    #region Working Methods

    private void ProcessCoinPaid(int paidCount)
    {
        // A camp within one hit point of max counts as fully healed: it is set to max, the signal
        // is dispatched and the heal effect stops.
        if (currentHitPoints >= maxHitPoints - 1)
        {
            // This branch runs again for every later coin that lands, so the signal can be
            // dispatched more than once per payment.
            SetCurrentHitPoints(maxHitPoints);
            DataManager.PlayerCampDataObject.CurrentHitPoints = currentHitPoints;
            UpdateCoinsText();
            OnCampFullHealedSignal.Dispatch();
            healFx.Stop();
            healFx.gameObject.SetActive(false);
            return;
        }

        // Each coin adds one hit point, whatever its value, until the rest of the price is within
        // 1. For example, with max 100, current 95, additive 0 and increment 2, the price is 10
        // and coins are worth 1. After four coins the hit points are 96, 97, 98 and then 100,
        // since (100 - 98) * 2 - 4 = 0. The fifth coin takes the full-heal branch.
        if (paidCount > 0)
        {
            int remainingPrice = GetCurrentFullHpRepairPrice() - paidCount;
            currentHitPoints = remainingPrice <= 1 ? maxHitPoints : Mathf.Min(maxHitPoints, currentHitPoints + 1);
            // Hit points are saved here so a later UpdateStats loads the repaired value.
            DataManager.PlayerCampDataObject.CurrentHitPoints = currentHitPoints;

            hitpointsBar.SetProgress(currentHitPoints / maxHitPoints);
            UpdateCoinsText();
        }

        // Sent for each counted coin that doesn't find the camp at full health, even when
        // paidCount is 0.
        EventsManager.TriggerEvent(CustomEventType.PLAYER_REPAIR);
    }

    private void SetCurrentHitPoints(float hitPoints)
    {
        currentHitPoints = Mathf.Clamp(hitPoints, 0f, maxHitPoints);
        hitpointsBar.SetProgress(currentHitPoints / maxHitPoints);
    }

    private void UpdateCoinsText() =>
        coinsText.text = GetCurrentFullHpRepairPrice().ToString();

    public int GetCurrentFullHpRepairPrice()
    {
        // At full health the price is additive * increment, so it is only 0 when one of them is.
        float additive = CriteriaRepository.MoneyCampRepairStatsInfo.ValueAdditive;
        float valueIncrement = CriteriaRepository.MoneyCampRepairStatsInfo.ValueIncrement;
        // The result is truncated toward zero by the int cast. For example, with max 100,
        // 60 hit points left, additive 5 and increment 2, the price is (40 + 5) * 2 = 90.
        return (int)(((maxHitPoints - currentHitPoints) + additive) * valueIncrement);
    }

    private void ProcessLose() =>
        StartStateLoseEffectSignal.Dispatch();

    private void PlayDamageAnimation()
    {
        // Completing the old pulse puts the scale back to where it rested, so the scale read next
        // is not one caught partway through a pulse.
        damageSequence?.Kill(true);

        Vector3 prevScale = damageAnimTransform.localScale;
        damageSequence = DOTween.Sequence()
            .Append(damageAnimTransform.DOScale(prevScale * damageScalingAmount, damageScalingTime))
            .Append(damageAnimTransform.DOScale(prevScale, damageScalingTime))
            .Play();
    }

    private int GetCurrentCampUpgradingStage()
    {
        // The stage is the item count of the first upgrade entry of the camp progress type.
        return DataManager.PlayerCampDataObject.UpgradesCampProceedDataList.Find(value => value.StatType == CampUpgradeType.UPGRADE_CAMP_PROGRESS).CampUpgradingItemsCount;
    }

    private float GetCurrentPayStreakValue()
    {
        var dataHelpService = Services.GetService<IDataHelpService>();
        var level = dataHelpService.GetCurrentUpgradeValue(ReferenceRepository.CampPayStreakUpgradeStatsInfo.StatId);

        // Level 0 gives 1 rather than the minimum value.
        if (level == 0)
            return 1;

        // This equals min * (1 + level * multiplier). For example, with min 2, multiplier 0.5 and
        // level 3, it gives 2 + 3 * 0.5 * 2 = 5.
        return ReferenceRepository.CampPayStreakUpgradeStatsInfo.MinValue + (level * ReferenceRepository.CampPayStreakUpgradeStatsInfo.StatValueMultiplier) * ReferenceRepository.CampPayStreakUpgradeStatsInfo.MinValue;
    }
    #endregion
}
