// Stand-in for DOTween (DG.Tweening.Core): the value tweeners (float, Vector3, Color, rotation) behind DOTween.To and the shortcuts.
using System;
using UnityEngine;
using Object = UnityEngine.Object;

namespace DG.Tweening.Core
{
    /// <summary>
    /// Each tweener reads its start value through the getter when it starts (after its delay, or when its
    /// Sequence reaches it) and sets start + (end - start) * eased fraction through the setter.
    /// </summary>
    internal static class Tweens
    {
        internal static Tweener Float(Object owner, Func<float> getter, Action<float> setter, float endValue, float duration)
        {
            float start = 0f;
            return new ValueTweener(owner, duration, () => start = getter(), e => setter(start + (endValue - start) * e),
                () => Math.Abs(endValue - start));
        }

        internal static Tweener Vector(Object owner, Func<Vector3> getter, Action<Vector3> setter, Vector3 endValue, float duration)
        {
            Vector3 start = default;
            return new ValueTweener(owner, duration, () => start = getter(), e => setter(start + (endValue - start) * e),
                () => (endValue - start).magnitude);
        }

        internal static Tweener Color(Object owner, Func<Color> getter, Action<Color> setter, Color endValue, float duration)
        {
            Color start = default;
            return new ValueTweener(owner, duration, () => start = getter(), e => setter(UnityEngine.Color.LerpUnclamped(start, endValue, e)),
                null);
        }

        /// <summary>
        /// A rotation. Fast: each euler axis the short way (within 180 degrees); FastBeyond360: straight to the
        /// end angles; WorldAxisAdd / LocalAxisAdd: <paramref name="endValue"/> is added around the world / own
        /// axes. <paramref name="endValue"/> is read at startup (DOLookAt computes it then).
        /// </summary>
        internal static Tweener Rotation(Object owner, Func<Quaternion> getter, Action<Quaternion> setter, Func<Vector3> endValue,
            float duration, RotateMode mode)
        {
            Quaternion startRotation = default;
            Vector3 start = default, change = default;
            return new ValueTweener(owner, duration, () =>
            {
                startRotation = getter();
                start = startRotation.eulerAngles;
                Vector3 end = endValue();
                if (mode == RotateMode.WorldAxisAdd || mode == RotateMode.LocalAxisAdd) change = end;
                else if (mode == RotateMode.FastBeyond360) change = end - start;
                else
                {
                    if (end.x > 360f) end.x %= 360f;
                    if (end.y > 360f) end.y %= 360f;
                    if (end.z > 360f) end.z %= 360f;
                    change = new Vector3(Shortest(end.x - start.x), Shortest(end.y - start.y), Shortest(end.z - start.z));
                }
            }, e =>
            {
                if (mode == RotateMode.LocalAxisAdd) setter(startRotation * Quaternion.Euler(change * e));
                else if (mode == RotateMode.WorldAxisAdd) setter(Quaternion.Euler(change * e) * startRotation);
                else setter(Quaternion.Euler(start + change * e));
            }, null);
        }

        static float Shortest(float angle)
        {
            float abs = Math.Abs(angle);
            if (abs <= 180f) return angle;
            return angle > 0f ? -(360f - abs) : 360f - abs;
        }
    }
}
