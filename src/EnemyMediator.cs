/// <summary>
/// Exposes the injected EnemyView as the base view, through one backing field.
/// </summary>
public class EnemyMediator : BaseEnemyMediator
{
    private EnemyView enemyView;
    public override BaseEnemyView BaseEnemyView { get { return enemyView; } }
    
    [Inject]
    public EnemyView EnemyView { get { return enemyView; } set { enemyView = value; } }
}
