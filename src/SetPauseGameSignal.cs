using strange.extensions.signal.impl;

/// <summary>
/// True pauses the game and false resumes it; SetPauseGameCommand receives the flag.
/// </summary>
public class SetPauseGameSignal : Signal<bool>
{
}
