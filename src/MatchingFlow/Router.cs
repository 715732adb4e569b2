namespace MatchingFlow
{
    /// <summary>
    /// Single instance behind IRouter, made on its first lookup.
    /// </summary>
    public class Router : IRouter
    {
    }
}
