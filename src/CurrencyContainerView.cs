/*
 * Animates and counts coins flying from a container to a collector, then destroys the container.
 * Init must run first. It sets the listener, the coin list and the signal, reads the type from the
 * first character of the object's name, and starts a timed lock. The mediator asks
 * CollectCurrencyObjects whether it may collect. It then calls ProcessCurrencyCollected once per
 * coin, and the coin tweens move it toward the target. When the landed count reaches
 * CurrencyAmount, haptics and effects play and the container object is destroyed.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using strange.extensions.signal.impl;
using UnityEngine;
using Random = UnityEngine.Random;

public class CurrencyContainerView : BaseView, ICurrencyContainer
{
    #region References

    [Header("Spawning Options")]
    [SerializeField] private float spawnRadius;
    [SerializeField] private Vector2 minMaxFallingTime;
    [SerializeField] private float initLockingTime;
    [Header("Animation Options")]
    [SerializeField] private float collectingSpeed;
    [SerializeField] private Ease movingEaseX;
    [SerializeField] private Ease movingEaseZ;
    [Header("References")]
    [SerializeField] private BoxCollider spawningArea;
    [SerializeField] private TriggerEventsSender eventsSender;

    #endregion


    #region Variables

    public CurrencyType Type { get; set; }
    public int CurrencyAmount { get; set; }
    public bool IsCollectingLocked { get; private set; }
    public Signal<bool> OnCurrencyCollected { get; set; }

    [Inject] public PrefabsManager PrefabsManager { get; set; }

    [Inject] public CommonOptions CommonOptions { get; set; }
    [Inject] public CoinsPool CoinsPool { get; set; }
    [Inject] public FxPool FxPool { get; set; }
    [Inject] public HapticManager HapticManager { get; set; }

    private List<Transform> currencyObjects;
    /// <summary>
    /// Counts coins that finished their final approach. It is compared with CurrencyAmount to
    /// decide when to destroy the container.
    /// </summary>
    private int collectedCurrencies;
    /// <summary>
    /// Set by the first successful CollectCurrencyObjects call and never reset.
    /// </summary>
    private bool isCollected;
    /// <summary>
    /// The last punch given to a collector, shared by every container.
    /// </summary>
    private static Tween collectorPunching;

    #endregion


    #region Inits

    public void Init(ITriggerEventsListener listener)
    {
        eventsSender.AddListener(listener);
        currencyObjects = new List<Transform>();
        OnCurrencyCollected = new Signal<bool>();

        // The element is looked up by the first character of the object's name, so renaming the
        // object changes the currency type.
        Type = PrefabsManager.GetCurrencyContainerElement(gameObject.name[0].ToString()).Type;

        LockCollecting();
    }
    #endregion


    #region Events

    public void ProcessCurrencyCollected(Transform targetTransform)
    {
        Transform currencyObject =
            CoinsPool.GetCoin(CommonOptions.CoinDistribution.MinMaxPullingCoinDelay);
        // Both scale pulses start on the same coin at once, so the shorter one overlaps the
        // longer.
        currencyObject.DOScale(1.25f, 0.1f)
            .OnComplete(() => currencyObject.DOScale(1f, 0.1f));
        currencyObject.DOScale(1.25f, 0.25f).OnComplete(() => { currencyObject.DOScale(1f, 0.25f); });
        // The coin covers 75% of the X distance: from x=0 toward a target at x=8 it ends at x=6,
        // after a random delay within MinMaxPullingCoinDelay.
        Tween movingX = currencyObject.DOMoveX(Mathf.Lerp(currencyObject.position.x, targetTransform.position.x, 0.75f), 1f)
            .SetDelay(Random.Range(CommonOptions.CoinDistribution.MinMaxPullingCoinDelay.x,
                CommonOptions.CoinDistribution.MinMaxPullingCoinDelay.y))
            .SetEase(movingEaseX);
        // The Z leg has no delay and lasts half as long as the X leg, so the final approach starts
        // from its completion and ends the X leg if it is still tweening.
        currencyObject.DOMoveZ(Mathf.Lerp(currencyObject.position.z, targetTransform.position.z, 0.75f), 0.5f)
            .SetEase(movingEaseZ).OnComplete(() =>
            {
                movingX.Kill();
                // Target positions are read here, when the Z leg ends, so the coin lands where the
                // collector is at that moment.
                currencyObject.DOMoveX(targetTransform.position.x, 0.25f);
                currencyObject.DOMoveZ(targetTransform.position.z, 0.25f).OnComplete(() =>
                {
                    currencyObject.gameObject.SetActive(false); collectedCurrencies += 1;
                    // With CurrencyAmount 3, only the third landed coin reaches this branch. The
                    // effect then plays at both the collector and the container.
                    if (collectedCurrencies == CurrencyAmount)
                    {
                        HapticManager.TryHaptic(Type);
                        PrefabsManager.CreateFx(CommonOptions.CoinCollectFxName, targetTransform.position);
                        DestroyContainer();
                    }
                });
            });
        // A punch still running ends first, so punches that overlap never leave the collector bigger.
        collectorPunching?.Kill(true);
        collectorPunching = targetTransform.DOPunchScale(targetTransform.localScale * 0.1f, 0.15f);
    }

    private void LockCollecting()
    {
        IsCollectingLocked = true;
        // Collecting unlocks automatically after initLockingTime seconds, and nothing else clears
        // the lock.
        DOVirtual.DelayedCall(initLockingTime, () => { IsCollectingLocked = false; });
    }

    private void DestroyContainer()
    {
        PrefabsManager.CreateFx(CommonOptions.CoinCollectFxName, transform.position);
        Destroy(gameObject);
    }

    /// <summary>
    /// True once, when the unlocked container is collected; false while locked or after.
    /// </summary>
    public bool CollectCurrencyObjects()
    {
        if (IsCollectingLocked || isCollected)
            return false;

        isCollected = true;
        return true;
    }
    #endregion

}
