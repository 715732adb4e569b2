using strange.extensions.signal.impl;

/// <summary>
/// Carries one damage effect request; SpawnDamageFxCommand receives the model.
/// </summary>
public class SpawnDamageFxSignal : Signal<SpawnDamageFxModel>
{
}
