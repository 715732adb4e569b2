/// <summary>
/// Static access to the game's meta systems for code that runs outside injection, such as the
/// application quit message. DataManager registers itself here when it is created.
/// </summary>
public static class MetaSystems
{
    public static DataManager DataManager { get; set; }
}
