namespace LevityDefender
{
    /// <summary>
    /// Built from the stages provider and the initializing wrapper.
    /// </summary>
    public interface ISkinsInitializer
    {
    }
}
