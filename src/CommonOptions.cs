using System.Collections.Generic;
using Dreamteck.Splines;
using strange.extensions.injector.api;
using UnityEngine;

public class CommonOptions : BaseOptions
{
    /// <summary>
    /// Header and Space only group fields in the inspector and have no effect at runtime.
    /// </summary>
    [Header("Common References")]
    public Transform CurrenciesContainer;

    public Transform BulletsContainer;

    /// <summary>
    /// The scale a bullet has when it goes back to the pool.
    /// </summary>
    public Vector3 BulletBaseScale = Vector3.one;

    public Transform CoinsPoolContainer;

    public Transform FxPoolContainer;

    public GameObject DroneObject;

    /// <summary>
    /// The debug object of the defence's downward cast, tinted by whether enemies are physical.
    /// </summary>
    public SpriteRenderer CastDebug;

    [Space]
    public GameObject PlayerVirtualCamera;

    [Header("Camp References")]
    public GameObject CampVirtualCamera;

    public SplineFollower CampFollower;
    public Transform CampBody;
    public Transform DestroyedCampBody;
    public Transform TruckBody;

    public Animator CampAnimator;

    [Header("Skins Options")]
    /// <summary>
    /// The skin colour of each stage, in stage order; handed to the skins stages provider at launch.
    /// </summary>
    public List<Color> SkinsColorStages = new List<Color>();

    [Header("Currency Options")]
    public CoinDistribution CoinDistribution = new CoinDistribution();
    /// <summary>
    /// Name of the fx played where coins are collected.
    /// </summary>
    public string CoinCollectFxName;

    /// <summary>
    /// Whether the proceed button may show; the camp turns it on when a level is won.
    /// </summary>
    public bool ShowProceedBtn { get; set; }

    /// <summary>
    /// Serialized privately so the inspector takes the concrete view, while other code sees it only
    /// through IPlayer.
    /// </summary>
    [Space]
    [SerializeField]
    private PlayerCharacterView PlayerView;

    /// <summary>
    /// This returns the serialized view itself, so it is null until one is assigned in the
    /// inspector.
    /// </summary>
    public IPlayer Player => PlayerView;

    [Header("Camera Drag Options")]
    public float DragDistance;
    public float DragDistanceDuration;
    public DG.Tweening.Ease DragAcceleration;

    /// <summary>
    /// Set at run time by OptimizationManager: whether info bubbles and non-critical UI are hidden.
    /// </summary>
    public bool InfoBubblesHidden { get; set; }
    public bool NoneCriticalUIHidden { get; set; }

    [Header("Prefabs Options")]
    public List<PrefabsManager.CampLevelDataSet> CampLevelDataSets = new List<PrefabsManager.CampLevelDataSet>();
    public List<CurrencyContainerElement> CurrencyContainerElements = new List<CurrencyContainerElement>();

    [Header("Stage Win And Lose")]
    public CameraOptions CameraOptions = new CameraOptions();
    public Transform CameraGroundTarget;
    public PlaceableTower PlaceableTower;
    public float TowerFallingHeight;
    public GameObject CapturedFlag;
    public CampTowerPrefab CampTowerPrefab = new CampTowerPrefab();
    public List<EnemyFaction> EnemyFactionOptions = new List<EnemyFaction>();
    public StartingOptions Starting = new StartingOptions();

    public override void OnBinding(ICrossContextInjectionBinder injectionBinder)
    {
    }
}
