namespace MatchingFlow
{
    /// <summary>
    /// Looked up by MainContextRoot when the application regains focus; the bootstrap binds it.
    /// </summary>
    public interface IRouter
    {
    }
}
