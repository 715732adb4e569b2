using strange.extensions.signal.impl;

/// <summary>
/// A StrangeIoC signal with no arguments, so the spawned enemy is not passed along.
/// </summary>
public class WaveEnemySpawnedSignal : Signal
{
}
