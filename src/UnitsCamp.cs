/// <summary>
/// Which side a unit fights for; bullets only hurt units of the other camp. Invalid marks a unit
/// that belongs to no camp and takes no splash damage.
/// </summary>
public enum UnitsCamp
{
    Player,
    Enemy,
    Invalid
}
