/// <summary>
/// Tags shared across the game; each must be defined in Unity's Tag Manager.
/// </summary>
public static class GlobalHelper
{
    public const string TAG_GRID_TILE = "GridTile";
}
