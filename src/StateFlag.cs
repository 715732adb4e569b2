/*
 * Runs a capture point. While the player is in its trigger and the enemy flag is up, a DOTween
 * sequence lowers the flag, fades in the capture sprite, and then swaps the enemy flag for the
 * player's. Leaving the trigger starts a reverse sequence that raises the flag, fades the sprite
 * out and hides the ring. Each transition waits for a running opposite one by chaining onto its
 * onComplete, and both sequences are created paused so only the triggers start them.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using strange.extensions.signal.impl;

public class StateFlag : MonoBehaviour {

    public Signal OnFlagCaptured { get; private set; }

    [Header("References")]
    [SerializeField] private List<Transform> enemyPoints = new List<Transform>();
    [SerializeField, Space] private Transform topFlagPoint = null;
    [SerializeField] private Transform bottomFlagPoint = null;
    [SerializeField, Space] private Transform flagTransform = null;
    [SerializeField] private GameObject enemyFlag = null;
    [SerializeField] private GameObject playerFlag = null;

    [SerializeField, Space] private SphereCollider capturingSphere = null;
    [SerializeField] private SpriteRenderer capturingSprite = null;
    [SerializeField] private GameObject ringAnimation = null;

    /// <summary>
    /// capturingSpeed is in world units per second, not a duration, because both flag moves are
    /// speed-based; fadingTime is in seconds.
    /// </summary>
    [SerializeField, Header("Options")] private float capturingSpeed = 10.0f;
    [SerializeField] private float fadingTime = 0.5f;
    [SerializeField] private float fadingValue = 0.5f;

    private Sequence capturingSequence = null;
    private Sequence uncapturingSequence = null;

    private void Awake() {
        OnFlagCaptured = new Signal();

        // The fade is joined at time zero, so it runs alongside the start of the descent rather
        // than before it.
        capturingSequence = DOTween.Sequence()
            .OnStart(() => SetCapturingAllowed(true))
            .Join(capturingSprite.DOFade(fadingValue, fadingTime))
            .Append(flagTransform.DOMove(bottomFlagPoint.position, capturingSpeed).SetSpeedBased())
            .OnComplete(SetCaptured);
        capturingSequence.Pause();

        uncapturingSequence = DOTween.Sequence()
            .Append(flagTransform.DOMove(topFlagPoint.position, capturingSpeed).SetSpeedBased())
            .Join(capturingSprite.DOFade(0, fadingTime))
            .OnComplete(() => {
                SetCapturingAllowed(false);
            });
        uncapturingSequence.Pause();
    }

    /// <summary>
    /// Returns the position of one of enemyPoints, picked by GetRandomElement.
    /// </summary>
    public Vector3 GetEnemyDefencePoint() => enemyPoints.GetRandomElement().position;

    public void SetCapturingAllowed(bool isAllowed) {
        ringAnimation.SetActive(isAllowed);
    }

    public void SetCaptured() {
        enemyFlag.SetActive(false);
        playerFlag.SetActive(true);
    }

    private void OnTriggerEnter(Collider other) {
        // An active enemy flag means the point is not captured yet; after the capture, entering
        // starts nothing.
        if (other.tag == ConstantsData.PlayerTag && enemyFlag.gameObject.activeInHierarchy) {
            if (uncapturingSequence != null) {
                if(!uncapturingSequence.IsPlaying()) {
                    StartCapturingSequence();
                } else {
                    // If the flag is still rising, capture starts when the rise ends. The handler is
                    // taken off again when either sequence starts, so it fires at most once.
                    uncapturingSequence.onComplete += StartCapturingSequence;
                }
            }
        }
    }

    private void OnTriggerExit(Collider other) {
        if (other.tag == ConstantsData.PlayerTag) {
            if (capturingSequence != null) {
                if (!capturingSequence.IsPlaying()) {
                    StartUncapturingSequence();
                } else {
                    // Leaving during the descent lets it finish, so SetCaptured runs first and
                    // then the flag rises again.
                    capturingSequence.onComplete += StartUncapturingSequence;
                }
            }
        }
    }

    private void StartCapturingSequence() {
        uncapturingSequence.onComplete -= StartCapturingSequence;
        capturingSequence.onComplete -= StartUncapturingSequence;
        capturingSequence.Restart();
    }

    private void StartUncapturingSequence() {
        uncapturingSequence.onComplete -= StartCapturingSequence;
        capturingSequence.onComplete -= StartUncapturingSequence;
        capturingSequence.Pause();
        uncapturingSequence.Restart();
    }

}
