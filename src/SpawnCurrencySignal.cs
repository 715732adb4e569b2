using strange.extensions.signal.impl;

/// <summary>
/// Carries one currency drop; SpawnCurrencyCommand receives the model.
/// </summary>
public class SpawnCurrencySignal : Signal<SpawnCurrencyModel>
{
}
