// Stand-in for DOTween (DG.Tweening): the DOTween and DOVirtual entry points.
using DG.Tweening.Core;

namespace DG.Tweening
{
    public static class DOTween
    {
        /// <summary>A new empty Sequence, playing (it starts on the next update).</summary>
        public static Sequence Sequence() => new Sequence();

        /// <summary>Tweens a float reached through a getter and a setter.</summary>
        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration) =>
            Tweens.Float(null, () => getter(), x => setter(x), endValue, duration);
    }

    public static class DOVirtual
    {
        /// <summary>
        /// Calls <paramref name="callback"/> after <paramref name="delay"/> seconds; unscaled time by default, as
        /// in DOTween.
        /// </summary>
        public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
        {
            Sequence s = DOTween.Sequence();
            s.DoAppendInterval(delay);
            s.DoInsertCallback(s.duration, callback);
            s.isIndependentUpdate = ignoreTimeScale;
            return s;
        }
    }
}
