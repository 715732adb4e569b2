/*
 * Playable effect contract that can destroy itself or return to an IObjectPool when finished.
 */
using UnityEngine;
using UnityEngine.Pool;

public interface IFx
{
    Transform Transform { get; }

    void Play();
    void Stop();
    void Reset();
    void PlayAndDestroyOnFinish();
    void ReleaseToPoolOnFinish(IObjectPool<IFx> pool);
}
