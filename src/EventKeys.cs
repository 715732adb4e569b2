/// <summary>
/// Names of the analytics events sent through Utils.SendEvent.
/// </summary>
public static class EventKeys
{
    public const string DeathCount = "death_count";
    public const string DeathMap = "death_map";
    public const string CharacterCount = "character_count";
}
