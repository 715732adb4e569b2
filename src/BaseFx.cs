/*
 * Wraps a particle effect that can be played, stopped and cleared, then after playTime seconds
 * either stopped and released to an object pool or stopped and destroyed. The delayed coroutines
 * call the virtual Stop, so a subclass's Stop override also runs at the end.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Pool;

public class BaseFx : MonoBehaviour, IFx {

    [Header("References")]
    [SerializeField] private ParticleSystem mainParticleSystem = null;

    [Header("Options")]
    [SerializeField] private bool isParticleFx = false;
    [SerializeField] private float playTime = 0.0f;

    public Transform Transform => mainParticleSystem.transform;

    public virtual void Play() {
        mainParticleSystem.Play(true);
    }

    public virtual void Reset() {
        mainParticleSystem.Clear(true);
    }

    /// <summary>
    /// This does not play the effect. It only schedules the release on this component's coroutine,
    /// playTime seconds after the call.
    /// </summary>
    public void ReleaseToPoolOnFinish(IObjectPool<IFx> pool) {
        StartCoroutine(ReturnToPoolCoroutine(pool, playTime));
    }

    public virtual void Stop() {
        mainParticleSystem.Stop();
    }

    protected virtual IEnumerator ReturnToPoolCoroutine(IObjectPool<IFx> pool, float delay) {
        yield return new WaitForSeconds(delay);
        Stop();
        pool.Release(this);
    }

    public virtual void PlayAndDestroyOnFinish() {
        StartCoroutine(DestroyOnFinishCoroutine(playTime));
    }

    protected virtual IEnumerator DestroyOnFinishCoroutine(float delay) {
        yield return new WaitForSeconds(delay);
        Stop();
        Destroy(gameObject);
    }

}
