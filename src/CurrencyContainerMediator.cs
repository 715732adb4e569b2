/*
 * Connects a currency container's trigger events to collection. Grid tiles that can be taken feed
 * coins into the container once its initial lock ends. The player standing inside takes the whole
 * container once. Each collected coin is animated by the view toward the player's transform, and
 * OnCurrencyCollected fires after the last one is started.
 */
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine;

public class CurrencyContainerMediator : BaseMediator, ITriggerEventsListener
{
    #region References

    [Inject] public CurrencyContainerView CurrencyContainerView { get; set; }
    [Inject] public CurrencyManager CurrencyManager { get; set; }
    [Inject] public PlayerOptions PlayerOptions { get; set; }
    [Inject] public IAPManager IAPManager { get; set; }

    #endregion


    #region Life Cycle

    public override void OnRegister()
    {
        // Passing itself registers this mediator as the trigger listener, so the three OnTrigger
        // methods below start receiving calls.
        CurrencyContainerView.Init(this);
    }

    public override void OnRemove()
    {
    }

    #endregion


    #region On Trigger Listeners

    public void OnTriggerEnterSent(Collider collider)
    {
        // Only grid tiles can feed the container, and only once collecting is unlocked; any other
        // collider is ignored before the component lookup.
        if (!collider.CompareTag(GlobalHelper.TAG_GRID_TILE) || CurrencyContainerView.IsCollectingLocked) return;

        if (collider.TryGetComponent(out ITakeable takeable))
        {
            if (takeable.TryTake())
            {
                // The signal is dispatched only when the taken object is a PantryView; other
                // takeables animate one coin without dispatching.
                ProcessCurrencyCollected(takeable is PantryView);

                Logger.SendSpawnedCurrencyContainerEvent(CurrencyManager.CurrentLevelNumber,
                    CurrencyContainerView.Type, IAPManager.IsUsedBySpawner());

                // Disabling the tile's collider stops it from re-entering and being taken again.
                collider.enabled = false;
            }
        }
    }

    public void OnTriggerExitSent(Collider collider)
    {
    }

    /// <summary>
    /// The hero standing at an unlocked container takes its whole amount; its coins fly to the hero.
    /// </summary>
    public void OnTriggerStaySent(Collider collider)
    {
        // The tag check comes first because CollectCurrencyObjects consumes the one-time
        // collection. A non-player collider must not flip it.
        if (!collider.CompareTag(ConstantsData.PlayerTag) || !CurrencyContainerView.CollectCurrencyObjects())
            return;

        CurrencyManager.AddCurrency(CurrencyContainerView.Type, CurrencyContainerView.CurrencyAmount);

        // For an amount of 3 this calls with false, false, true, so the collected signal fires
        // once, on the last coin.
        for (int i = 0; i < CurrencyContainerView.CurrencyAmount; i++)
            ProcessCurrencyCollected(i == CurrencyContainerView.CurrencyAmount - 1);
    }

    #endregion


    #region Events

    private void ProcessCurrencyCollected(bool isLastCollected)
    {
        CurrencyContainerView.ProcessCurrencyCollected(PlayerOptions.Transform);

        if (isLastCollected)
        {
            CurrencyContainerView.OnCurrencyCollected.Dispatch(true);
        }
    }

    #endregion
}
