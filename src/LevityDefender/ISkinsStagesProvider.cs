namespace LevityDefender
{
    /// <summary>
    /// Holds the skin colour of each stage, as set in CommonOptions.
    /// </summary>
    public interface ISkinsStagesProvider
    {
    }
}
