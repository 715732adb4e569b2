using System.Collections.Generic;

/// <summary>
/// The enemies of one enemies state while it is active: each view sits at its enemy's IndexId.
/// </summary>
public class EnemiesStateData
{
    public List<BaseEnemyView> Views = new List<BaseEnemyView>();
}
