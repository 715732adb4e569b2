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
    /// <summary>
    /// The state's key in the save and in the state lists: its Id.
    /// </summary>
    string StateName => Id;
    /// <summary>
    /// The state's transform as the scene references it; StatesManager finds a state by this
    /// transform's name, which is the state's StateName.
    /// </summary>
    Transform BackTransform { get; }
    StateInfo StateInfo { get; }
}
