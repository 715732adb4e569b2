/*
 * Drives the player's Animator parameters for speed, X and Z direction, firing and death, with the
 * hashes computed once in Awake. It also keeps a stored run speed, so StartMoving and StopMoving
 * switch Speed between that value and zero, and ResetStates puts every flag back for a new life.
 */
using UnityEngine;

public class PlayerCharacterAnimator : MonoBehaviour {

    [Header("References")]
    [SerializeField] private Animator animator = null;

    private int SpeedHash;
    private int DirectionXHash;
    private int DirectionZHash;
    private int IsFiringHash;
    private int IsDeadHash;

    private float movingSpeed;

    private void Awake() {
        SetHashes();
    }

    private void SetHashes() {
        SpeedHash = Animator.StringToHash("Speed");
        DirectionXHash = Animator.StringToHash("DirectionX");
        DirectionZHash = Animator.StringToHash("DirectionZ");
        IsFiringHash = Animator.StringToHash("IsFiring");
        IsDeadHash = Animator.StringToHash("IsDead");
    }

    public void SetFiring(bool isFiring) {
        animator.SetBool(IsFiringHash, isFiring);
    }

    public void SetAlive() {
        animator.SetBool(IsDeadHash, false);
    }

    public void SetDead(bool isDead) {
        animator.SetBool(IsDeadHash, isDead);
    }

    /// <summary>
    /// Only the X and Z parts are sent, and Y is ignored.
    /// </summary>
    public void UpdateDirection(Vector3 direction) {
        animator.SetFloat(DirectionXHash, direction.x);
        animator.SetFloat(DirectionZHash, direction.z);
    }

    public void UpdateSpeed(float speed) {
        animator.SetFloat(SpeedHash, speed);
    }

    /// <summary>
    /// The speed the run animation plays at from the next StartMoving.
    /// </summary>
    public void SetMovingSpeed(float speed) {
        movingSpeed = speed;
    }

    /// <summary>
    /// Uses whatever SetMovingSpeed last stored, or zero if it was never called.
    /// </summary>
    public void StartMoving() => UpdateSpeed(movingSpeed);

    public void StopMoving() => UpdateSpeed(0f);

    public void SetFire(bool isFiring) => SetFiring(isFiring);

    public void ProcessDeath() => SetDead(true);

    /// <summary>
    /// Back to standing alive, not moving and not firing.
    /// </summary>
    public void ResetStates() {
        SetAlive();
        SetFiring(false);
        StopMoving();
    }

}
