/*
 * Moves the tutorial arrow forward one target at a time as gameplay events arrive, with each
 * handler tied to one value of the view's CurrentTargetNum. Steps 0 and 1 listen to coin currency
 * updates, step 2 to attack start, step 3 to EnemyView deaths and step 4 to a state win. A handler
 * acts only while the arrow sits on its step, so other events are ignored and the steps are
 * reached in order. OnRegister initialises the view before subscribing, and OnRemove drops the
 * same five listeners.
 */
using strange.extensions.mediation.impl;
using UnityEngine;

public class TutorialArrowMediator : BaseMediator
{
    [Inject]
    public TutorialArrowView TutorialArrowView { get; set; }
    [Inject]
    public DataManager DataManager { get; set; }
    [Inject]
    public CurrencyManager CurrencyManager { get; set; }
    [Inject]
    public StatesManager StatesManager { get; set; }
    [Inject]
    public IAPManager IAPManager { get; set; }
    [Inject]
    public OnCurrencyAmountUpdatedSignal OnCurrencyAmountUpdatedSignal { get; set; }
    [Inject]
    public StartAttackSignal StartAttackSignal { get; set; }
    [Inject]
    public EnemyDeadSignal EnemyDeadSignal { get; set; }
    [Inject]
    public ProcessStateWinSignal ProcessStateWinSignal { get; set; }

    public override void OnRegister()
    {
        // Init moves the arrow from -1 to target 0, so the coin-collected handler is the first one
        // whose guard can match.
        TutorialArrowView.Init();

        // Spent is added first, so the update that ends step 0 does not end step 1 as well.
        OnCurrencyAmountUpdatedSignal.AddListener(ProcessCurrencySpent);
        // Both currency handlers hear every currency update; the CurrencyType check filters out
        // non-coin updates, and the step check picks which handler acts.
        OnCurrencyAmountUpdatedSignal.AddListener(ProcessCurrencyCollected);
        StartAttackSignal.AddListener(ProcessStartAttack);
        EnemyDeadSignal.AddListener(ProcessEnemyDead);
        ProcessStateWinSignal.AddListener(ProcessStateWin);
    }

    public override void OnRemove()
    {
        // Each listener added in OnRegister is removed here by the same method group, so the two
        // lists must change together when a handler is added.
        OnCurrencyAmountUpdatedSignal.RemoveListener(ProcessCurrencySpent);
        OnCurrencyAmountUpdatedSignal.RemoveListener(ProcessCurrencyCollected);
        StartAttackSignal.RemoveListener(ProcessStartAttack);
        EnemyDeadSignal.RemoveListener(ProcessEnemyDead);
        ProcessStateWinSignal.RemoveListener(ProcessStateWin);
    }

    /// <summary>
    /// Advances from step 0 on a coin update. Every path below the outer guard ends in
    /// SetNextTargetTransform, so the IAP and upgrade-data checks pick a branch but not the result:
    /// with CurrentTargetNum 0 and CurrencyType.Coins, the arrow moves to target 1.
    /// </summary>
    private void ProcessCurrencyCollected(CurrencyType type)
    {
        if (type == CurrencyType.Coins && TutorialArrowView.CurrentTargetNum == 0)
        {

            // The branches nest as: an upgrade product exists, then the saved IAPCoinsOnStart
            // count is zero, then pack 1, 2 or 3 exists. The same shape repeats in each handler
            // below with its own product id and counter.
            if (IAPManager.PurchaseUpgradeExist(ProductConst.COINS_ON_START_ID))
            {
                if (DataManager.HeroData.HeroUpgradeData.IAPCoinsOnStart == 0)
                {
                    if (IAPManager.PurchasePack1Exist(ProductConst.COINS_ON_START_ID))
                    {
                        TutorialArrowView.SetNextTargetTransform();

                    }
                    else if (IAPManager.PurchasePack2Exist(ProductConst.COINS_ON_START_ID))
                    {
                        TutorialArrowView.SetNextTargetTransform();
                    }
                    else if (IAPManager.PurchasePack3Exist(ProductConst.COINS_ON_START_ID))
                    {
                        TutorialArrowView.SetNextTargetTransform();
                    }
                    else
                    {
                        TutorialArrowView.SetNextTargetTransform();
                    }
                }
                else
                {
                    TutorialArrowView.SetNextTargetTransform();
                }
            }
            else
            {
                // Reached when COINS_ON_START_ID has no upgrade product; the arrow still advances.
                TutorialArrowView.SetNextTargetTransform();
            }
        }
    }

    /// <summary>
    /// Step 1 advances on the next coin update (paying coins out) while the arrow is on target 1.
    /// </summary>
    private void ProcessCurrencySpent(CurrencyType type)
    {
        if (type == CurrencyType.Coins && TutorialArrowView.CurrentTargetNum == 1)
        {
            // The checks use COINS_OFF_UPGRADES_ID and the IAPCoinsOnUpgrades counter; as in step
            // 0, each outcome advances the arrow from 1 to 2.
            if (IAPManager.PurchaseUpgradeExist(ProductConst.COINS_OFF_UPGRADES_ID))
            {
                if (DataManager.HeroData.HeroUpgradeData.IAPCoinsOnUpgrades == 0)
                {

                    if (IAPManager.PurchasePack1Exist(ProductConst.COINS_OFF_UPGRADES_ID))
                    {

                        TutorialArrowView.SetNextTargetTransform();
                    }
                    else if (IAPManager.PurchasePack2Exist(ProductConst.COINS_OFF_UPGRADES_ID))
                    {
                        TutorialArrowView.SetNextTargetTransform();

                    }
                    else if (IAPManager.PurchasePack3Exist(ProductConst.COINS_OFF_UPGRADES_ID))
                    {
                        TutorialArrowView.SetNextTargetTransform();
                    }
                    else
                    {
                        TutorialArrowView.SetNextTargetTransform();
                    }
                }
                else
                {
                    TutorialArrowView.SetNextTargetTransform();
                }
            }
            else
            {
                TutorialArrowView.SetNextTargetTransform();
            }
        }
    }

    /// <summary>
    /// Advances from step 2 when an attack starts; the signal carries no data, so the step check
    /// alone decides.
    /// </summary>
    private void ProcessStartAttack()
    {
        if (TutorialArrowView.CurrentTargetNum == 2)
        {

            // MIN_DAMAGE_ID and IAPMinDamage steer the branches; every branch advances to step 3.
            if (IAPManager.PurchaseUpgradeExist(ProductConst.MIN_DAMAGE_ID))
            {
                if (DataManager.HeroData.HeroUpgradeData.IAPMinDamage == 0)
                {

                    if (IAPManager.PurchasePack1Exist(ProductConst.MIN_DAMAGE_ID))
                    {
                        TutorialArrowView.SetNextTargetTransform();
                    }
                    else if (IAPManager.PurchasePack2Exist(ProductConst.MIN_DAMAGE_ID))
                    {
                        TutorialArrowView.SetNextTargetTransform();

                    }
                    else if (IAPManager.PurchasePack3Exist(ProductConst.MIN_DAMAGE_ID))
                    {
                        TutorialArrowView.SetNextTargetTransform();
                    }
                    else
                    {
                        TutorialArrowView.SetNextTargetTransform();
                    }
                }
                else
                {
                    TutorialArrowView.SetNextTargetTransform();
                }
            }
            else
            {
                TutorialArrowView.SetNextTargetTransform();
            }
        }
    }

    private void ProcessEnemyDead(IEnemy enemy)
    {
        // Only kills of the basic EnemyView type count; other IEnemy implementations leave the
        // arrow in place.
        if (enemy is EnemyView && TutorialArrowView.CurrentTargetNum == 3
            && IAPManager.PurchaseUpgradeExist(ProductConst.RECEIVED_COINS_ID))
        {

            // Unlike the other handlers, PurchaseUpgradeExist is part of the guard here. If
            // RECEIVED_COINS_ID has no upgrade product, a kill at step 3 leaves the arrow on
            // target 3 until a later kill happens while the check passes.
            if (DataManager.HeroData.HeroUpgradeData.IAPReceivedCoins == 0)
            {
                if (IAPManager.PurchasePack1Exist(ProductConst.RECEIVED_COINS_ID))
                {
                    TutorialArrowView.SetNextTargetTransform();

                }
                else if (IAPManager.PurchasePack2Exist(ProductConst.RECEIVED_COINS_ID))
                {
                    TutorialArrowView.SetNextTargetTransform();

                }
                else if (IAPManager.PurchasePack3Exist(ProductConst.RECEIVED_COINS_ID))
                {
                    TutorialArrowView.SetNextTargetTransform();
                }
                else
                {
                    TutorialArrowView.SetNextTargetTransform();
                }
            }
            else
            {
                TutorialArrowView.SetNextTargetTransform();
            }
        }
    }



    /// <summary>
    /// Advances from step 4 on a state win, after which the view destroys itself if its list has no
    /// target 5.
    /// </summary>
    private void ProcessStateWin()
    {
        if (TutorialArrowView.CurrentTargetNum == 4)
        {

            // ADD_ATTEMPTS_ID and IAPAddAttempts steer the branches, and every branch advances the
            // arrow.
            if (IAPManager.PurchaseUpgradeExist(ProductConst.ADD_ATTEMPTS_ID))
            {
                if (DataManager.HeroData.HeroUpgradeData.IAPAddAttempts == 0)
                {

                    if (IAPManager.PurchasePack1Exist(ProductConst.ADD_ATTEMPTS_ID))
                    {
                        TutorialArrowView.SetNextTargetTransform();
                    }
                    else if (IAPManager.PurchasePack2Exist(ProductConst.ADD_ATTEMPTS_ID))
                    {
                        TutorialArrowView.SetNextTargetTransform();

                    }
                    else if (IAPManager.PurchasePack3Exist(ProductConst.ADD_ATTEMPTS_ID))
                    {
                        TutorialArrowView.SetNextTargetTransform();
                    }
                    else
                    {
                        TutorialArrowView.SetNextTargetTransform();
                    }
                }
                else
                {
                    TutorialArrowView.SetNextTargetTransform();
                }
            }
            else
            {
                TutorialArrowView.SetNextTargetTransform();
            }
        }
    }
}
