using UnityEngine;

/// <summary>
/// The reward side of a combat unit: the coins it gives for capturing a fallen camp.
/// </summary>
public class EndlessEncounterUnitView : BaseView
{
    [Header("Reward Options")]
    [SerializeField] private int baseCapturedCoins;

    [Inject] public CurrencyManager CurrencyManager { get; set; }

    public void AwardBaseCapturedCoins()
    {
        CurrencyManager.AddCurrency(CurrencyType.Coins, baseCapturedCoins);
    }
}
