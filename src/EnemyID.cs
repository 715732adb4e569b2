/// <summary>
/// Identifies special enemies. None, the default, is every ordinary enemy; killing any boss ends
/// its state.
/// </summary>
public enum EnemyID
{
    None,
    BOSS_1,
    BOSS_2,
    BOSS_3
}
