/// <summary>
/// Analytics event sent when a level is won: when it started, how long it took, the map, level and hero.
/// StartTime and TotalTime are in seconds.
/// </summary>
public class CompleteLevel
{
    public readonly float StartTime;
    public readonly float TotalTime;
    public readonly string Map;
    public readonly int Level;
    public readonly string Hero;

    public CompleteLevel(float startTime, float totalTime, string map, int level, string hero)
    {
        StartTime = startTime;
        TotalTime = totalTime;
        Map = map;
        Level = level;
        Hero = hero;
    }
}
