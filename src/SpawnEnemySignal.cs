using strange.extensions.signal.impl;

/// <summary>
/// Carries one enemy spawn request; SpawnEnemyCommand receives the model.
/// </summary>
public class SpawnEnemySignal : Signal<SpawnEnemyModel>
{
}
