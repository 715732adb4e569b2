/// <summary>
/// Adds no members to BaseEnemyView; EnemyMediator receives it by injection.
/// </summary>
public class EnemyView : BaseEnemyView
{
}
