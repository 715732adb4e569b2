/// <summary>
/// Something lying on a grid tile that a currency container can take when it reaches it.
/// </summary>
public interface ITakeable
{
    /// <summary>
    /// Takes one piece; false when there is nothing left to take.
    /// </summary>
    bool TryTake();
}
