namespace LevityDefender
{
    /// <summary>
    /// Made by the context with no dependencies and bound as ISkinsManipulationService.
    /// </summary>
    public class SkinsManipulationService : ISkinsManipulationService
    {
    }
}
