/// <summary>
/// Gold is the only value, so every ICurrencyContainer holds Gold.
/// </summary>
public enum CurrencyType
{
    Gold
}
