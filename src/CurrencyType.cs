/// <summary>
/// Coins is the only value, so every ICurrencyContainer holds Coins.
/// </summary>
public enum CurrencyType
{
    Coins
}
