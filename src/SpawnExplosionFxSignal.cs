using strange.extensions.signal.impl;

/// <summary>
/// Carries where the explosion plays and its container; SpawnExplosionFxCommand receives the model.
/// </summary>
public class SpawnExplosionFxSignal : Signal<SpawnExplosionFxModel>
{
}
