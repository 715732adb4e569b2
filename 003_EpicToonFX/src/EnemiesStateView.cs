using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One enemy-held territory: holds its settings, rewards and scene references, and drives attack,
/// capture and victory presentation.
/// </summary>
public class EnemiesStateView : BaseView, IEnemyState, IState
{
    /// <summary>
    /// Returns the serialized list itself, so callers that change it change this view's waves.
    /// </summary>
    public List<GameObject> WaveObjects => attackWaveObjects;
    public Transform StateProps { get; private set; }
    /// <summary>
    /// Exposes the attack position transform as the state's plane.
    /// </summary>
    public Transform StatePlane => attackPosition;
    /// <summary>
    /// This component's own transform, not the serialized stateTransform field.
    /// </summary>
    public Transform StateTransform => transform;
    public Vector3 StatePosition { get; private set; }
    public string Id => id;
    public int Order => order;

    /// <summary>
    /// Writable at runtime; a set replaces the inspector value for this instance only.
    /// </summary>
    public double CampSplinePosition
    {
        get => campSplinePosition;
        set => campSplinePosition = value;
    }

    public int WinRewardAmount => winRewardAmount;

    public bool ResetProgressOnWin => resetProgressOnWin;

    public bool ChangeCampPosition => changeCampPosition;
    public Prefabs CampTowerPointType => campTowerPointType;
    public Renderer BorderRenderer => borderRenderer;
    public StateFlag Flag => flag;
    public Transform AttackingEnemies => attackingEnemiesContainer;
    public GameObject WinVirtualCamera => winVirtualCamera;
    public List<GameObject> WinShowingObjects => winShowingObjects;
    public List<GameObject> WinHidingObjects => winHidingObjects;
    public List<GameObject> TowerPoints => towerPoints;

    [Inject]
    public EnemyOptions EnemyOptions { get; set; }

    [Inject]
    public EnemiesPool EnemiesPool { get; set; }

    [Inject]
    public StatesOptions StatesOptions { get; set; }
    [Inject]
    public WaveStartedSignal WaveStartedSignal { get; set; }

    [SerializeField, Header("State Options")]
    private string id;
    [SerializeField]
    private int order;
    [SerializeField]
    private double campSplinePosition;
    [SerializeField, Space]
    private int winRewardAmount;
    [SerializeField]
    private bool resetProgressOnWin;

    [SerializeField, Header("State References")]
    private Renderer stateRenderer;
    [SerializeField]
    private Transform stateTransform;
    [SerializeField]
    private Renderer borderRenderer;
    [SerializeField]
    private StateFlag flag;
    [SerializeField, Space]
    private GameObject winVirtualCamera;
    [SerializeField, Space]
    private Color winFloorColor;
    [SerializeField]
    private Color winFloorShadowColor;
    [SerializeField, Space]
    private Transform propsContainer;
    [SerializeField, Header("Enemy References")]
    private List<GameObject> attackWaveObjects;
    [SerializeField]
    private Transform attackGates;
    [SerializeField]
    private Transform attackPosition;
    [SerializeField]
    private Transform firstWaveContainer;
    [SerializeField]
    private Transform attackingEnemiesContainer;
    [SerializeField]
    private Transform defenceEnemiesContainer;
    [SerializeField, Header("Player References")]
    private bool changeCampPosition;
    [SerializeField]
    private Prefabs campTowerPointType;
    [SerializeField]
    private List<GameObject> towerPoints;
    [SerializeField]
    private List<GameObject> winHidingObjects;
    [SerializeField]
    private List<GameObject> winShowingObjects;
    
    [SerializeField, Header("Attack Options")]
    private float attackRange;
    [SerializeField]
    private Vector2 minMaxSplineOffset;
    
    [SerializeField, Header("Animation Options")]
    private float gatesMovingOffsetY;
    [SerializeField]
    private float gatesMovingTime;

    private List<FakeEnemy> attackingFakeEnemies;
    private List<FakeEnemy> defenceEnemies;

    protected override void Awake()
    {
        base.Awake();

        // Both lists are created before the pool subscription below, so an early destroyed-enemy
        // callback has lists to work on.
        attackingFakeEnemies = new List<FakeEnemy>();
        defenceEnemies = new List<FakeEnemy>();

        // EnemiesPool must already be injected when Awake runs; otherwise this line throws.
        EnemiesPool.EnemyDestroyedSignal.Listener += ProcessEnemyUnfollowPlayer;
    }
    
    public void Init()
    {
        // Captured once, before the object is deactivated, so StatePosition stays fixed even if
        // the transform moves later.
        StatePosition = transform.position;

        InitEnemies();
        
        // Deactivation comes after InitEnemies, so enemy setup runs while the state object is
        // still active.
        gameObject.SetActive(false);

        // Bounds are exclusive, so z of 0.5 forces camp relocation while exactly 1 or -1 keeps the
        // serialized value. This can only turn the flag on, never off.
        if (StatePosition.z is > -1f and < 1f)
        {
            changeCampPosition = true;
        }
    }

    public void InitEnemies()
    {
    }

    public void SetAsPartlyDoneState(int doneWavesCount)
    {
    }

    public void StartAttack()
    {
    }

    public void ProcessEnemyUnfollowPlayer(IEnemy enemy)
    {
    }

    public void SetAsCapturedState()
    {
    }

    public void ChangeToWinFloorMaterial(float changingTime)
    {
    }

    public void ShowWinObjects(float showingTime)
    {
    }

    public void HideEnemyObjects(float hidingTime)
    {
    }

    /// <summary>
    /// Runs as a coroutine, so the caller must start it with StartCoroutine.
    /// </summary>
    private IEnumerator StartAttackAfterInit(IEnemy enemy, Vector3 attackPosition, float splineOffsetX, float attackDelay)
    {
        yield break;
    }

    private void SpawnTowerPoints()
    {
    }

    private void RemoveNulls(List<GameObject> gameObjects)
    {
    }

    private void DisableAll(List<GameObject> gameObjects)
    {
    }

    private void ReplaceMaterialToWin(MeshRenderer meshRenderer)
    {
    }
}
