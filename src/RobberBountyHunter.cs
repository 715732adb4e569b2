/// <summary>
/// An enemy that comes on its own rather than as part of a wave, so the waves bar does not count
/// its death.
/// </summary>
public class RobberBountyHunter : BaseEnemyView
{
}
