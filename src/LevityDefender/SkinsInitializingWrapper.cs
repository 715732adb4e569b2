namespace LevityDefender
{
    /// <summary>
    /// Made first among the skins services, so the initializer and the service built after it share
    /// this one instance.
    /// </summary>
    public class SkinsInitializingWrapper : ISkinsInitializingWrapper
    {
    }
}
