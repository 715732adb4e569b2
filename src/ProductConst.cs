/// <summary>
/// Store ids of the in-app upgrades; each must match a product id set up in the store.
/// </summary>
public static class ProductConst
{
    public const string COINS_ON_START_ID = "coins_on_start";
    public const string COINS_OFF_UPGRADES_ID = "coins_off_upgrades";
    public const string MIN_DAMAGE_ID = "min_damage";
    public const string RECEIVED_COINS_ID = "received_coins";
    public const string ADD_ATTEMPTS_ID = "add_attempts";
}
