using strange.extensions.signal.impl;

/// <summary>
/// A StrangeIoC signal with no payload; no positions or counts travel with it.
/// </summary>
public class SpawnCampTowerPointsSignal : Signal
{
}
