using System.Collections.Generic;
using UnityEngine;

public class GameModel : IGameModel
{
    /// <summary>
    /// These flags are independent, so each caller decides how they combine.
    /// </summary>
    public bool IsGameGoing
    {
        get;
        set;
    }

    public bool IsLevelLose
    {
        get;
        set;
    }

    public bool IsLevelWin
    {
        get;
        set;
    }

    public IPlayerCamp PlayerCamp
    {
        get;
        set;
    }
    
    /// <summary>
    /// The setter is private, so outside code can change the list's contents but never replace the
    /// list.
    /// </summary>
    public List<IEnemy> AttackingEnemies
    {
        get;
        private set;
    }
    
    /// <summary>
    /// Get-only, so the list reference can be assigned only during construction.
    /// </summary>
    public List<ITowerPoint> TowerPoints
    {
        get;
    }

    public List<IEnemyBarrack> EnemySpawningBarracks
    {
        get;
        set;
    }
}
