/// <summary>
/// Shared constant strings naming the player, enemy and truck tags.
/// </summary>
public static class ConstantsData
{
    public const string PlayerTag = "Player";
    public const string EnemyTag  = "Enemy";
    public const string TruckTag  = "Truck";
}
