/*
 * Plays the victory sequence for a captured enemy state. It builds several tweens, then chains
 * them in one master sequence: camera move, a flag jump, a new camp rising, and the old tower
 * shrinking and regrowing. The state's parts are then scattered and the win popup is shown. The
 * recolouring and the camp's scale-up happen as soon as the method runs, while the rest waits on
 * the master sequence. Init must run first so the camp triggers use real hashes.
 */
using System;
using TowerDefense.Game.GameScenes;
using UnityEngine;
using DG.Tweening;
using RenteVio.HomaBelly;

public class StateWinEffectView : BaseView
{
    #region Animation Options

    [SerializeField, Header("Animation Options")]
    private float startDelay;
    [SerializeField, Space] 
    private float stateMovingHeightY;
    [SerializeField] private float stateColoringTime;
    [SerializeField, Space] 
    private float flagMovingTime;
    [SerializeField] private float cameraMovingDelay;
    [SerializeField, Space] 
    private float showingAnimationTime;
    [SerializeField] private float hidingAnimationTime;
    [SerializeField, Space]
    private float campScalingTime;

    #endregion

    #region Cached Animation Hashes

    private int CampAppearHash;
    private int CampDisappearHash;
    private int CampDestroyHash;
    
    #endregion

    #region Injections
    
    [Inject] public CommonOptions CommonOptions { get; set; }
    [Inject] public IGameModel GameModel { get; set; }
    [Inject] public SpawnCampTowerPointsSignal SpawnNewCampTowerPointsSignal { get; set; }
    [Inject] public ShowStateWinPopupSignal ShowStateWinPopupSignal { get; set; }

    #endregion
    #region Unity Functions

    public void Init()
    {
        CampAppearHash = Animator.StringToHash("appear");
        CampDisappearHash = Animator.StringToHash("disappear");
        CampDestroyHash = Animator.StringToHash("destroy");
    }

    public void StartWinEffect(IEnemyState state)
    {
        var defaultPosition = CommonOptions.CameraOptions.DefaultCameraPosition;
        var dragDistance = GameModel.DragDistance;
        var dragDistanceDuration = GameModel.DragDistanceDuration;
        var dragAcceleration = GameModel.DragAcceleration;
        // Nested into the master sequence below, which then controls its playback, including this
        // delay.
        var cameraMove = CommonOptions.CameraGroundTarget.DOMove(defaultPosition+new Vector3(0,0,dragDistance), dragDistanceDuration)
            .SetEase(dragAcceleration).SetDelay(cameraMovingDelay);

        // The direction points from the state to the tower. Scaled to 5 units, it places the flag
        // just past the tower on the side away from the state, e.g. tower (0,0,0) and state
        // (0,0,10) give target (0,0,-5) with height set to 20.
        var opposite = CommonOptions.PlaceableTower.transform.position - state.StatePosition;
        var backwardDirection = opposite.normalized * 5;
        var targetPosition = CommonOptions.PlaceableTower.transform.position + backwardDirection;
        var targetPositionWithCustomHeight = targetPosition.Y(20f);
        // One arc with jump power 20; SetTarget(this) lets the tween be found or killed through
        // this view.
        var winFlagMove = CommonOptions.CapturedFlag.transform.DOJump(targetPositionWithCustomHeight, 20, 1, flagMovingTime)
            .SetEase(Ease.Linear).SetTarget(this);

        var prefab = CommonOptions.CampTowerPrefab;
        var cachedCampParent = state.CampParent;
        var campSpringAnimator = state.CampSpringAnimator;
        var randomRotation = UnityEngine.Random.Range(-90f, 90f);
        // The new camp starts at zero scale and at local height -stateMovingHeightY under the
        // state's camp parent, with a random yaw in [-90, 90]. The parent then moves to local
        // height stateMovingHeightY, e.g. 2 lifts a child that sits at -2.
        var rotatedCamp = Instantiate(prefab.camp, cachedCampParent.transform);
        rotatedCamp.transform.localScale = Vector3.zero;
        rotatedCamp.transform.localPosition = rotatedCamp.transform.localPosition.Y(-stateMovingHeightY);
        rotatedCamp.transform.rotation = Quaternion.Euler(0, randomRotation, 0);
        // Not part of the sequence, so the camp grows immediately while the camera is still
        // moving.
        rotatedCamp.transform.DOScale(1, campScalingTime);
        rotatedCamp.SetActive(true);
        campSpringAnimator.SetTrigger(CampAppearHash);
        var nextCampMove = cachedCampParent
            .transform.DOLocalMoveY(stateMovingHeightY, stateColoringTime)
            .SetEase(Ease.OutSine);

        var enemyFaction = CommonOptions.EnemyFactionOptions[state.FactionIndex];
        // Only the faction's first tower material supplies the colour.
        var material = enemyFaction.towerMaterials[0];

        var coloringSequence = DOTween.Sequence();

        for (int i = 0; i < state.ColorChangables.Count; i++)
        {
            var current = state.ColorChangables[i];
            // Renderer.material gives each part its own material instance, so recolouring one part
            // leaves shared materials untouched.
            var partMaterial = current.GetComponent<MeshRenderer>().material;
            partMaterial.SetColor("_Color", material.color);
        }

        var transformRef = CommonOptions.PlaceableTower.transform;
        var towerSpringAnimator = CommonOptions.PlaceableTower.CampSpringAnimator;
        // With hiding and showing times of 1, the tower shrinks over 0.5 s, fires the destroy
        // trigger, waits 0.5 s, then grows back to full size over 0.5 s.
        var oldCampDestroy = DOTween.Sequence()
            .Append(transformRef
                .DOScale(0.01f,hidingAnimationTime / 2.0f)
                .OnComplete(() => towerSpringAnimator.SetTrigger(CampDestroyHash)))
            .AppendInterval(hidingAnimationTime / 2.0f)
            .Append(transformRef.DOScale(1, showingAnimationTime/2))
            ;

        // The order of steps is: camera, startDelay, flag jump, camp points signal, camp rise,
        // tower hide and regrow, 1 s pause, part scatter, 2 s pause, then the popup.
        DOTween.Sequence()
            .Append(cameraMove)
            .AppendInterval(startDelay)
            .Append(winFlagMove)
            .AppendInterval(0)
            .AppendCallback(() => SpawnNewCampTowerPointsSignal.Dispatch())
            .Append(nextCampMove)
            .Join(coloringSequence)
            .Append(oldCampDestroy)
            .AppendInterval(1)
            .AppendCallback(() =>
            {
                for (int i = 0; i < state.ColorChangables.Count; i++)
                {
                    var item = state.ColorChangables[i];
                    // insideUnitCircle.x lies in [-1, 1], so each part drifts up to 5 units
                    // sideways. Its height offset is its own y plus 10, e.g. y 3 ends at 16. The
                    // jump takes 2 seconds and is tagged "WinJump" for lookup by id or item.
                    item.transform.DOJump(item.transform.position +
                                          new Vector3(UnityEngine.Random.insideUnitCircle.x * 5f,
                                              item.transform.position.y + 10, 0),
                        30, 1, 2).SetEase(Ease.Linear).SetTarget(item).SetId("WinJump");
                }
            })
            .AppendInterval(2)
            .AppendCallback(() => ShowStateWinPopupSignal.Dispatch(state))
            ;
    }

    #endregion
}
