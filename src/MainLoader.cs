using Bralavio;

/// <summary>
/// Plays the game's sound effects by their Sounds name, through the scene's AudioManager.
/// </summary>
public static class MainLoader
{
    public static void PlaySound(Sounds sound)
    {
        AudioManager.PlaySfx(sound.ToString());
    }
}
