/// <summary>
/// Analytics event sent when play starts: the level, hero and map, and the boosts in play.
/// </summary>
public class StartLevel
{
    public readonly int Level;
    public readonly string Hero;
    public readonly string Map;
    public readonly bool IsCoinsBoosted;
    public readonly bool IsXpBoosted;
    public readonly bool IsAdvancedMode;

    public StartLevel(int level, string hero, string map, bool isCoinsBoosted, bool isXpBoosted, bool isAdvancedMode)
    {
        Level = level;
        Hero = hero;
        Map = map;
        IsCoinsBoosted = isCoinsBoosted;
        IsXpBoosted = isXpBoosted;
        IsAdvancedMode = isAdvancedMode;
    }
}
