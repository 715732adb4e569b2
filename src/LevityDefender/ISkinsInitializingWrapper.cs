namespace LevityDefender
{
    /// <summary>
    /// Shared by the skins initializer and the initializing service, which are both given the same one.
    /// </summary>
    public interface ISkinsInitializingWrapper
    {
    }
}
