/*
 * Implements IState for the player's own state. It exposes values set in the inspector through
 * read-only properties, so callers can read them but not reassign them. Enemy and states options
 * are injected alongside those values.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerStateView : BaseView, IState
{
    public string Id => id;
    public int Order => order;
    public List<GameObject> TowerPoints => towerPoints;
    public List<GameObject> WinShowingObjects => winShowingObjects;
    public Prefabs CampTowerPointType => campTowerPointType;
    /// <summary>
    /// The player's state has no other transform than its own.
    /// </summary>
    public Transform BackTransform => transform;
    public StateInfo StateInfo => stateInfo;
    
    [Inject]
    public EnemyOptions EnemyOptions { get; set; }
    [Inject]
    public StatesOptions StatesOptions { get; set; }
    
    private EnemyOptions enemyOptions;
    private StatesOptions statesOptions;
    
    [Header("State Options")]
    [SerializeField] private string id;
    [SerializeField] private int order;
    [SerializeField] private List<GameObject> towerPoints;
    [SerializeField] private List<GameObject> winShowingObjects;
    [SerializeField] private Prefabs campTowerPointType;
    /// <summary>
    /// The initializer gives StateInfo a non-null default instance.
    /// </summary>
    [SerializeField] private StateInfo stateInfo = new StateInfo();
}
