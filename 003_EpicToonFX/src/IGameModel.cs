using System.Collections.Generic;

public interface IGameModel
{
    /// <summary>
    /// Going, win and lose are separate setters, so callers must keep them consistent.
    /// </summary>
    bool IsGameGoing         { get; set; }
    bool IsLevelLose         { get; set; }
    bool IsLevelWin          { get; set; }

    IPlayerCamp              PlayerCamp         { get; set; }
    List<IEnemy>             AttackingEnemies   { get; }
    List<IEnemyBarrack>      EnemySpawningBarracks { get; }
    List<ITowerPoint>        TowerPoints        { get; }
}
