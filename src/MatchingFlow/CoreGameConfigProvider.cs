namespace MatchingFlow
{
    /// <summary>
    /// Single instance behind ICoreGameConfigProvider, made on its first lookup.
    /// </summary>
    public class CoreGameConfigProvider : ICoreGameConfigProvider
    {
    }
}
