// Stand-in for DOTween (DG.Tweening.Core): the getter/setter delegates, the list of playing tweens and the hidden "[DOTween]" MonoBehaviour that advances them each frame.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();

    public delegate void DOSetter<in T>(T pNewValue);

    /// <summary>
    /// Holds the top-level tweens. On first use it makes the "[DOTween]" GameObject (kept across scene
    /// loads), whose Update advances every playing tween by Time.deltaTime, or by Time.unscaledDeltaTime for
    /// tweens set to SetUpdate(true).
    /// </summary>
    internal static class TweenManager
    {
        static readonly List<Tween> tweens = new List<Tween>();
        static DOTweenComponent driver;

        internal static void Add(Tween t)
        {
            // A driver that exists no more was destroyed with the whole scene (the engine was reset): the old
            // tweens belong to that session.
            if (!(driver is null) && driver == null) Clear();
            if (driver is null)
            {
                var go = new GameObject("[DOTween]");
                Object.DontDestroyOnLoad(go);
                driver = go.AddComponent<DOTweenComponent>();
            }
            tweens.Add(t);
        }

        internal static void Update(float deltaTime, float unscaledDeltaTime)
        {
            foreach (Tween t in tweens.ToArray()) t.Update(t.isIndependentUpdate ? unscaledDeltaTime : deltaTime);
            tweens.RemoveAll(t => !t.active || t.IsSequenced);
        }

        internal static void DriverDestroyed(DOTweenComponent component)
        {
            if (ReferenceEquals(component, driver)) Clear();
        }

        static void Clear()
        {
            foreach (Tween t in tweens) t.DoKill();
            tweens.Clear();
            driver = null;
        }
    }

    /// <summary>
    /// DOTween's hidden updater: one per session, on the "[DOTween]" GameObject.
    /// </summary>
    internal sealed class DOTweenComponent : MonoBehaviour
    {
        private void Update() => TweenManager.Update(Time.deltaTime, Time.unscaledDeltaTime);

        private void OnDestroy() => TweenManager.DriverDestroyed(this);
    }
}
