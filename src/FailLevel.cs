/// <summary>
/// Analytics event sent when a level is lost: when it started, how long it lasted, the map, level and hero.
/// StartTime and TotalTime are in seconds.
/// </summary>
public class FailLevel
{
    public readonly float StartTime;
    public readonly float TotalTime;
    public readonly string Map;
    public readonly int Level;
    public readonly string Hero;

    public FailLevel(float startTime, float totalTime, string map, int level, string hero)
    {
        StartTime = startTime;
        TotalTime = totalTime;
        Map = map;
        Level = level;
        Hero = hero;
    }
}
