namespace LevityDefender
{
    /// <summary>
    /// Bound for injection beside the other skins services.
    /// </summary>
    public interface ISkinsManipulationService
    {
    }
}
