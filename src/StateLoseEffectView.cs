/*
 * Plays the defeat sequence. It tweens the camera ground target forward from the default camera
 * position, and when that tween completes it starts the tower's destruction. That step triggers
 * the placeable tower's destroy animation, spawns an explosion effect, plays a haptic and, after a
 * further delay, dispatches the lose popup signal. Awake caches the animator hash, so
 * StartLoseEffect relies on Awake having run first.
 */
using DG.Tweening;
using TowerDefense.Game.GameScenes;
using UnityEngine;
using RenteVio.HomaBelly;

public class StateLoseEffectView : BaseView
{
    #region Animation Options

    [SerializeField, Header("Animation Options")]
    private float startDelay;
    [SerializeField] private float cameraMovingDelay;
    [SerializeField] private float loseScreenShowingDelay;

    #endregion

    #region Cached Animation Hashes

    private int DestroyStateHash;
    
    #endregion
    
    #region Injections
    
    [Inject] public CommonOptions CommonOptions { get; set; }
    [Inject] public IGameModel GameModel { get; set; }
    [Inject] public HapticManager HapticManager { get; set; }
    [Inject] public SpawnExplosionFxSignal SpawnExplosionFxSignal { get; set; }
    [Inject] public ShowStateLosePopupSignal ShowStateLosePopupSignal { get; set; }
    
    #endregion
    
    #region Unity Functions

    protected override void Awake()
    {
        base.Awake();
        Init();
    }

    public void StartLoseEffect()
    {
        // The target is built from the configured default position, not the current one, e.g.
        // default (0,10,-5) with drag distance 3 gives (0,10,-2).
        var defaultCameraPosition = CommonOptions.CameraOptions.DefaultCameraPosition;
        var dragDistance = GameModel.DragDistance;
        var dragDistanceDuration = GameModel.DragDistanceDuration;
        var dragAcceleration = GameModel.DragAcceleration;
        CommonOptions.CameraGroundTarget.DOMove(defaultCameraPosition + new Vector3(0, 0, dragDistance),
            dragDistanceDuration).SetDelay(cameraMovingDelay).SetEase(dragAcceleration)
            .OnComplete(StartStateDestroyAnimation);
    }

    #endregion

    #region Private Functions

    private void Init()
    {
        // Hashed once so SetTrigger avoids a string lookup per call; the value is zero until this
        // runs.
        DestroyStateHash = Animator.StringToHash("destroy");
    }

    private void StartStateDestroyAnimation()
    {
        var animatedTowerCenter = CommonOptions.PlaceableTower.transform.position.Y(CommonOptions.TowerFallingHeight);
        CommonOptions.PlaceableTower.DamageAnimator.SetTrigger(DestroyStateHash);
        // The explosion is parented to the tower transform and centred at the tower's position
        // with its height taken from TowerFallingHeight.
        SpawnExplosionFxSignal.Dispatch(new SpawnExplosionFxModel(animatedTowerCenter, CommonOptions.PlaceableTower.transform));
        HapticManager.DoSuccessHaptic();
        // The popup waits loseScreenShowingDelay after the destroy trigger, giving the animation
        // and explosion time to play.
        UniTaskHelpers.ExecuteAfterDelay(() => ShowStateLosePopupSignal.Dispatch(), loseScreenShowingDelay);
    }

    #endregion
}
