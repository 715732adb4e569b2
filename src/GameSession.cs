/// <summary>
/// Values of the running game session that any component can read.
/// </summary>
public static class GameSession
{
    /// <summary>
    /// The stage being played, as StatesManager keeps it in PlayerData.
    /// </summary>
    public static class Level
    {
        public static int Value => PlayerData.CurrentLevel;
    }
}
