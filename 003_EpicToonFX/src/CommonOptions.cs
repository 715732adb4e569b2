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

    public Transform CoinsPoolContainer;

    public Transform FxPoolContainer;

    public GameObject DroneObject;

    [Space]
    public GameObject PlayerVirtualCamera;

    [Header("Camp References")]
    public GameObject CampVirtualCamera;

    public SplineFollower CampFollower;
    public Transform CampBody;
    public Transform DestroyedCampBody;
    public Transform TruckBody;

    public Animator CampAnimator;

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

    public override void OnBinding(ICrossContextInjectionBinder injectionBinder)
    {
    }
}
