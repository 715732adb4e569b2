/*
 * Passes attack, sitting and speed values to an Animator through parameter hashes. SetHashes has
 * to be called before the setters, since nothing else fills the hash fields they use.
 */
using UnityEngine;

public class MaksAnimator : MonoBehaviour {

    [Header("References")]
    [SerializeField] private Animator animator = null;

    private int SpeedHash;
    private int IsAttackingHash;
    private int IsSittingHash;

    public void SetHashes() {
        SpeedHash = Animator.StringToHash("Speed");
        IsAttackingHash = Animator.StringToHash("IsAttacking");
        IsSittingHash = Animator.StringToHash("IsSitting");

    }

    public void SetAttacking(bool isAttacking) {
        animator.SetBool(IsAttackingHash, isAttacking);
    }

    public void SetSitting(bool isSitting) {
        animator.SetBool(IsSittingHash, isSitting);
    }

    public void UpdateSpeed(float speed) {
        animator.SetFloat(SpeedHash, speed);
    }

}
