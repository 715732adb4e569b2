using strange.extensions.signal.impl;

/// <summary>
/// Carries one bullet request; SpawnBulletCommand receives the model.
/// </summary>
public class SpawnBulletSignal : Signal<SpawnBulletModel>
{
}
