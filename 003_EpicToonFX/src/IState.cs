using System.Collections.Generic;
using UnityEngine;

public interface IState
{
    string Id { get; }
    int Order { get; }
    Prefabs CampTowerPointType { get; }
    /// <summary>
    /// GameObjects here, unlike IGameModel.TowerPoints, which holds ITowerPoint.
    /// </summary>
    List<GameObject> TowerPoints { get; }
    List<GameObject> WinShowingObjects { get; }
}
