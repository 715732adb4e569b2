using UnityEngine;

/// <summary>
/// One currency of the wallet, as CurrencyManager hands it out: its current amount, and additions
/// that go through the manager, so they are saved and announced.
/// </summary>
public class Currency
{
    private readonly CurrencyManager currencyManager;

    public Currency(CurrencyManager currencyManager, CurrencyType type)
    {
        this.currencyManager = currencyManager;
        Type = type;
    }

    public CurrencyType Type { get; }

    public int Amount => currencyManager.Currencies[Type];

    /// <summary>
    /// origin tells where the currency came from (an IncreaseCurrencyOrigins value) and is logged.
    /// </summary>
    public void IncreaseAmount(int amount, int origin)
    {
        Debug.Log($"CurrencyManager: +{amount} {Type} from origin {origin}");
        currencyManager.AddCurrency(Type, amount);
    }
}
