/// <summary>
/// Shows player XP, read from DataManager on registration and again on each enemy death signal,
/// whose enemy is ignored; XP changed otherwise shows only after the next death.
/// </summary>
public class XpTextMediator : BaseMediator
{
    [Inject]
    public XpTextView TextView { get; set; }
    [Inject]
    public DataManager DataManager { get; set; }
    [Inject]
    public EnemyDeadSignal EnemyDeadSignal { get; set; }

    public override void OnRegister()
    {
        TextView.SetXpAmount(DataManager.PlayerData.Xp);

        EnemyDeadSignal.AddListener(ProcessEnemyDead);
    }

    public override void OnRemove()
    {
        EnemyDeadSignal.RemoveListener(ProcessEnemyDead);
    }

    private void ProcessEnemyDead(IEnemy enemy)
    {
        TextView.SetXpAmount(DataManager.PlayerData.Xp);
    }


}
