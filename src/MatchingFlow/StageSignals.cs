namespace MatchingFlow
{
    /// <summary>
    /// Looked up by MainContextRoot when the application regains focus; bound as a single instance.
    /// </summary>
    public class StageSignals
    {
    }
}
