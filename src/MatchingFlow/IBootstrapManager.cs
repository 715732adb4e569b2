namespace MatchingFlow
{
    /// <summary>
    /// Binds what the game injects and starts it; the context calls Initialize once, last in Launch.
    /// </summary>
    public interface IBootstrapManager
    {
        void Initialize();
    }
}
