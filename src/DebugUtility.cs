/// <summary>
/// Debug switches. UseColorDebug makes managers report missing scene references as errors; it is
/// off unless a debug tool turns it on.
/// </summary>
public static class DebugUtility
{
    public static bool UseColorDebug { get; set; }
}
