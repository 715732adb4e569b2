using DG.Tweening;
using UnityEngine;

public static class GameObjectExtensions
{
    /// <summary>
    /// A tween that waits delay seconds of scaled time, then activates or deactivates the object;
    /// it can be appended to a sequence.
    /// </summary>
    public static Tween WaitAndSetActive(this GameObject gameObject, bool active, float delay)
    {
        return DOVirtual.DelayedCall(delay, () => gameObject.SetActive(active), false);
    }
}
