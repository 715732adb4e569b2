namespace LevityDefender
{
    /// <summary>
    /// The last skins service made; it depends on the initializer.
    /// </summary>
    public interface ISkinsInitializingService
    {
    }
}
