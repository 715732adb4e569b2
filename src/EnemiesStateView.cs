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
    public Transform BackTransform => stateTransform;
    public StateInfo StateInfo => stateInfo;
    /// <summary>
    /// The tower points' info bubbles are hidden while the state's number is below the Key of any
    /// entry; only the Keys are read.
    /// </summary>
    public List<StateNumValue> InvisibleFrames => invisibleFrames;
    /// <summary>
    /// The enemies' hit points multiplier by the current state's number; 1 past the last Key.
    /// </summary>
    public List<StateNumValue> DamageReceiversMultipliers => damageReceiversMultipliers;
    /// <summary>
    /// The enemies' speed multiplier by the current state's number; 1 past the last Key.
    /// </summary>
    public List<StateNumValue> SpeedMultipliers => speedMultipliers;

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
    public Transform CampParent => campParent;
    public Animator CampSpringAnimator => campSpringAnimator;
    public List<GameObject> ColorChangables => colorChangables;
    public int FactionIndex => factionIndex;
    public GameObject LevelPrefab => levelPrefab;

    [Inject]
    public EnemyOptions EnemyOptions { get; set; }

    [Inject]
    public EnemiesPool EnemiesPool { get; set; }

    [Inject]
    public StatesOptions StatesOptions { get; set; }
    [Inject]
    public WaveStartedSignal WaveStartedSignal { get; set; }
    [Inject]
    public WaveEnemySpawnedSignal WaveEnemySpawnedSignal { get; set; }
    [Inject]
    public WaveFinishedSignal WaveFinishedSignal { get; set; }
    [Inject]
    public StatesManager StatesManager { get; set; }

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
    [SerializeField]
    private StateInfo stateInfo = new StateInfo();
    [SerializeField]
    private List<StateNumValue> invisibleFrames = new List<StateNumValue>();
    [SerializeField]
    private List<StateNumValue> damageReceiversMultipliers = new List<StateNumValue>();
    [SerializeField]
    private List<StateNumValue> speedMultipliers = new List<StateNumValue>();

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
    
    [SerializeField, Header("Win Options")]
    private StateConfiguration stateConfiguration = new StateConfiguration();
    [SerializeField]
    private GameObject levelPrefab;
    [SerializeField]
    private int factionIndex;
    [SerializeField]
    private Transform campParent;
    [SerializeField]
    private Animator campSpringAnimator;
    [SerializeField]
    private List<GameObject> colorChangables = new List<GameObject>();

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

    /// <summary>
    /// The state's enemy views while it is active.
    /// </summary>
    public EnemiesStateData mData = new EnemiesStateData();

    private readonly Dictionary<BaseEnemyView, Vector3> enemyPlaces = new Dictionary<BaseEnemyView, Vector3>();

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
    
    /// <summary>
    /// The coins the win is worth before an ad multiplies them.
    /// </summary>
    public long GetRewardAmount() => stateConfiguration.Reward.ExponentialMultiplier;

    public StateConfiguration GetSelectedStateConfiguration() => stateConfiguration;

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

    /// <summary>
    /// Remembers where each enemy of the state stands, so ActivateEnemies puts it back there.
    /// </summary>
    public void InitEnemies()
    {
        foreach (BaseEnemyView view in GetComponentsInChildren<BaseEnemyView>(true))
            enemyPlaces[view] = view.transform.localPosition;
    }

    public void SetAsPartlyDoneState(int doneWavesCount)
    {
    }

    /// <summary>
    /// Sends the waves on the player's camp one after another: each wave's enemies set off
    /// EnemyOptions.SpawnRate seconds apart, and the next wave starts once none of them is left
    /// in play.
    /// </summary>
    public void StartAttack()
    {
        StartCoroutine(AttackWavesCoroutine());
    }

    private IEnumerator AttackWavesCoroutine()
    {
        foreach (GameObject wave in attackWaveObjects)
        {
            List<BaseEnemyView> waveEnemies = new List<BaseEnemyView>(wave.GetComponentsInChildren<BaseEnemyView>());
            waveEnemies.RemoveAll(enemy => !enemy.IsInited || enemy.IsDead);

            WaveStartedSignal.Dispatch(EnemyOptions.SpawnRate, waveEnemies.Count);

            for (int i = 0; i < waveEnemies.Count; i++)
            {
                StartCoroutine(StartAttackAfterInit(waveEnemies[i], StatesManager.PlayerCamp.Position,
                    Random.Range(minMaxSplineOffset.x, minMaxSplineOffset.y), i * EnemyOptions.SpawnRate));
            }

            yield return new WaitUntil(() => waveEnemies.TrueForAll(enemy => enemy == null || enemy.IsDead || !enemy.IsInited));

            WaveFinishedSignal.Dispatch();
        }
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
    /// The won state becomes a captured state.
    /// </summary>
    public void OnStateWin() => SetAsCapturedState();

    /// <summary>
    /// The lost state's enemies in play are reset and forgotten, as after a win.
    /// </summary>
    public void OnStateLose() => Clear();

    /// <summary>
    /// Runs as a coroutine, so the caller must start it with StartCoroutine.
    /// </summary>
    private IEnumerator StartAttackAfterInit(IEnemy enemy, Vector3 attackPosition, float splineOffsetX, float attackDelay)
    {
        yield return new WaitForSeconds(attackDelay);

        enemy.StartAttackCamp(attackPosition, splineOffsetX, 0, false);
        WaveEnemySpawnedSignal.Dispatch();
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

    /// <summary>
    /// Shows the state, collects its enemy views from its attacking and defence containers, numbers
    /// them by IndexId, puts them back where they first stood, and brings out and initialises every
    /// one but the bosses, which wait for SpawnBossIfNeeded.
    /// </summary>
    public void ActivateEnemies()
    {
        gameObject.SetActive(true);
        mData.Views.Clear();
        mData.Views.AddRange(attackingEnemiesContainer.GetComponentsInChildren<BaseEnemyView>(true));
        mData.Views.AddRange(defenceEnemiesContainer.GetComponentsInChildren<BaseEnemyView>(true));

        for (int i = 0; i < mData.Views.Count; i++)
        {
            BaseEnemyView view = mData.Views[i];
            view.IndexId = i;
            if (enemyPlaces.TryGetValue(view, out Vector3 place)) view.transform.localPosition = place;

            bool isBoss = view.EnemyId != EnemyID.None;
            view.gameObject.SetActive(!isBoss);
            if (!isBoss) view.Init();
        }
    }

    /// <summary>
    /// Once no ordinary enemy of the state is left alive, its bosses come out and set off for the
    /// player's camp.
    /// </summary>
    public void SpawnBossIfNeeded()
    {
        if (mData.Views.Exists(view => view != null && view.EnemyId == EnemyID.None && view.IsInited && !view.IsDead)) return;

        foreach (BaseEnemyView view in mData.Views)
        {
            if (view == null || view.EnemyId == EnemyID.None || view.gameObject.activeSelf) continue;

            view.gameObject.SetActive(true);
            view.Init();
            view.SetAsAttacker();
            view.StartAttackCamp(StatesManager.PlayerCamp.Position, 0, 0, false);
        }
    }

    /// <summary>
    /// Passes the attack of an enemy that stopped to the next living ordinary enemy of the state
    /// that is not attacking the player's camp yet and waits in no wave (the waves send their own),
    /// at a random spline offset. False when no other ordinary enemy of the state is left in play.
    /// </summary>
    public bool TryReassignAttack(IEnemy enemy)
    {
        BaseEnemyView next = mData.Views.Find(view => view != null && !ReferenceEquals(view, enemy)
            && view.EnemyId == EnemyID.None && view.IsInited && !view.IsDead && !view.IsAttackingCamp
            && !attackWaveObjects.Exists(wave => System.Array.IndexOf(wave.GetComponentsInChildren<BaseEnemyView>(true), view) >= 0));

        if (next == null)
            return mData.Views.Exists(view => view != null && !ReferenceEquals(view, enemy)
                && view.EnemyId == EnemyID.None && view.IsInited && !view.IsDead);

        next.StartAttackCamp(StatesManager.PlayerCamp.Position, Random.Range(minMaxSplineOffset.x, minMaxSplineOffset.y), 0, false);
        return true;
    }

    /// <summary>
    /// Resets the state's enemies that were in play and forgets them all; the pooled enemies its
    /// spiders let out are reset and put away too.
    /// </summary>
    public void Clear()
    {
        foreach (BaseEnemyView view in mData.Views)
        {
            if (view != null && (view.IsInited || view.IsDead)) view.Reset();
        }

        mData.Views.Clear();

        foreach (IEnemy enemy in EnemiesPool.Enemies)
        {
            enemy.Reset();
            enemy.Transform.gameObject.SetActive(false);
        }
    }
}
