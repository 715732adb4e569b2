using strange.extensions.signal.impl;

/// <summary>
/// Carries the currency whose amount changed; listeners read the new amount from CurrencyManager.
/// </summary>
public class OnCurrencyAmountUpdatedSignal : Signal<CurrencyType>
{
}
