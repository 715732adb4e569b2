/*
 * A coin effect that also plays the Fx_EarnCoin Animator state whenever the particles are played,
 * using a hash computed once in Awake.
 */
using UnityEngine;

public class EarnCoinFx : BaseFx {

    [Header("Coin Fx Options")]
    [SerializeField] private Animator animator = null;

    private int EarnStateHash;

    private void Awake() {
        EarnStateHash = Animator.StringToHash("Fx_EarnCoin");
    }

    public override void Play() {
        base.Play();

        animator.Play(EarnStateHash);
    }

    public override void Stop() {
        base.Stop();
    }

}
