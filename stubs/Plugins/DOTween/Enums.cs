// Stand-in for DOTween (DG.Tweening): the Ease, LoopType, RotateMode and AxisConstraint enums, and the ease formulas.
using System;

namespace DG.Tweening
{
    /// <summary>
    /// Ease curves, numbered as DOTween numbers them (the game keeps Ease values in serialised fields).
    /// </summary>
    public enum Ease
    {
        Unset = 0,
        Linear = 1,
        InSine = 2, OutSine = 3, InOutSine = 4,
        InQuad = 5, OutQuad = 6, InOutQuad = 7,
        InCubic = 8, OutCubic = 9, InOutCubic = 10,
        InQuart = 11, OutQuart = 12, InOutQuart = 13,
        InQuint = 14, OutQuint = 15, InOutQuint = 16,
        InExpo = 17, OutExpo = 18, InOutExpo = 19,
        InCirc = 20, OutCirc = 21, InOutCirc = 22,
        InElastic = 23, OutElastic = 24, InOutElastic = 25,
        InBack = 26, OutBack = 27, InOutBack = 28,
        InBounce = 29, OutBounce = 30, InOutBounce = 31
    }

    /// <summary>
    /// Restart plays each loop from the start; Yoyo plays every second loop backwards.
    /// </summary>
    public enum LoopType
    {
        Restart = 0,
        Yoyo = 1
    }

    public enum RotateMode
    {
        /// <summary>Shortest way, each euler axis within 180 degrees.</summary>
        Fast = 0,
        /// <summary>Straight from the start to the end euler angles, beyond 360 if asked.</summary>
        FastBeyond360 = 1,
        /// <summary>Adds the value as a rotation around the world axes.</summary>
        WorldAxisAdd = 2,
        /// <summary>Adds the value as a rotation around the object's own axes.</summary>
        LocalAxisAdd = 3
    }

    /// <summary>
    /// An axis left out of a tween (for DOLookAt: the axis whose difference is ignored).
    /// </summary>
    [Flags]
    public enum AxisConstraint
    {
        None = 0,
        X = 2,
        Y = 4,
        Z = 8
    }
}

namespace DG.Tweening.Core
{
    /// <summary>
    /// Penner's ease equations as DOTween evaluates them: the eased fraction (0 to 1, past either end for Back
    /// and Elastic) of <paramref name="time"/> within <paramref name="duration"/>.
    /// </summary>
    internal static class EaseManager
    {
        internal const float DefaultOvershoot = 1.70158f;
        const float PiOver2 = (float)(Math.PI * 0.5);
        const float TwoPi = (float)(Math.PI * 2);

        internal static float Evaluate(Ease ease, float time, float duration, float overshootOrAmplitude, float period)
        {
            if (duration <= 0f) return 1f;
            float t = time / duration;
            float s = overshootOrAmplitude;
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InSine: return 1f - (float)Math.Cos(t * PiOver2);
                case Ease.OutSine: return (float)Math.Sin(t * PiOver2);
                case Ease.InOutSine: return -0.5f * ((float)Math.Cos(Math.PI * t) - 1f);
                case Ease.InQuad: return t * t;
                case Ease.InOutQuad:
                    t *= 2f;
                    if (t < 1f) return 0.5f * t * t;
                    t -= 1f;
                    return -0.5f * (t * (t - 2f) - 1f);
                case Ease.InCubic: return t * t * t;
                case Ease.OutCubic: t -= 1f; return t * t * t + 1f;
                case Ease.InOutCubic:
                    t *= 2f;
                    if (t < 1f) return 0.5f * t * t * t;
                    t -= 2f;
                    return 0.5f * (t * t * t + 2f);
                case Ease.InQuart: return t * t * t * t;
                case Ease.OutQuart: t -= 1f; return -(t * t * t * t - 1f);
                case Ease.InOutQuart:
                    t *= 2f;
                    if (t < 1f) return 0.5f * t * t * t * t;
                    t -= 2f;
                    return -0.5f * (t * t * t * t - 2f);
                case Ease.InQuint: return t * t * t * t * t;
                case Ease.OutQuint: t -= 1f; return t * t * t * t * t + 1f;
                case Ease.InOutQuint:
                    t *= 2f;
                    if (t < 1f) return 0.5f * t * t * t * t * t;
                    t -= 2f;
                    return 0.5f * (t * t * t * t * t + 2f);
                case Ease.InExpo: return time == 0f ? 0f : (float)Math.Pow(2, 10 * (t - 1f));
                case Ease.OutExpo: return time >= duration ? 1f : 1f - (float)Math.Pow(2, -10 * t);
                case Ease.InOutExpo:
                    if (time == 0f) return 0f;
                    if (time >= duration) return 1f;
                    t *= 2f;
                    if (t < 1f) return 0.5f * (float)Math.Pow(2, 10 * (t - 1f));
                    return 0.5f * (2f - (float)Math.Pow(2, -10 * (t - 1f)));
                case Ease.InCirc: return -((float)Math.Sqrt(1f - t * t) - 1f);
                case Ease.OutCirc: t -= 1f; return (float)Math.Sqrt(1f - t * t);
                case Ease.InOutCirc:
                    t *= 2f;
                    if (t < 1f) return -0.5f * ((float)Math.Sqrt(1f - t * t) - 1f);
                    t -= 2f;
                    return 0.5f * ((float)Math.Sqrt(1f - t * t) + 1f);
                case Ease.InElastic:
                case Ease.OutElastic:
                case Ease.InOutElastic:
                    return Elastic(ease, time, duration, overshootOrAmplitude, period);
                case Ease.InBack: return t * t * ((s + 1f) * t - s);
                case Ease.OutBack: t -= 1f; return t * t * ((s + 1f) * t + s) + 1f;
                case Ease.InOutBack:
                    s *= 1.525f;
                    t *= 2f;
                    if (t < 1f) return 0.5f * (t * t * ((s + 1f) * t - s));
                    t -= 2f;
                    return 0.5f * (t * t * ((s + 1f) * t + s) + 2f);
                case Ease.InBounce: return 1f - OutBounce(1f - t);
                case Ease.OutBounce: return OutBounce(t);
                case Ease.InOutBounce: return t < 0.5f ? (1f - OutBounce(1f - t * 2f)) * 0.5f : OutBounce(t * 2f - 1f) * 0.5f + 0.5f;
                default: return -t * (t - 2f); // OutQuad, DOTween's default (Unset included)
            }
        }

        static float OutBounce(float t)
        {
            if (t < 1f / 2.75f) return 7.5625f * t * t;
            if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
            if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
            t -= 2.625f / 2.75f;
            return 7.5625f * t * t + 0.984375f;
        }

        /// <summary>Elastic eases: the amplitude (at least 1) and the period (seconds; 0 means 0.3 of the duration).</summary>
        static float Elastic(Ease ease, float time, float duration, float amplitude, float period)
        {
            if (time <= 0f) return 0f;
            bool inOut = ease == Ease.InOutElastic;
            float t = time / (inOut ? duration * 0.5f : duration);
            if (t >= (inOut ? 2f : 1f)) return 1f;
            if (period == 0f) period = duration * (inOut ? 0.45f : 0.3f);
            float s0;
            if (amplitude < 1f)
            {
                amplitude = 1f;
                s0 = period / 4f;
            }
            else s0 = period / TwoPi * (float)Math.Asin(1f / amplitude);
            if (ease == Ease.OutElastic)
                return amplitude * (float)Math.Pow(2, -10 * t) * (float)Math.Sin((t * duration - s0) * TwoPi / period) + 1f;
            t -= 1f;
            if (ease == Ease.InElastic)
                return -(amplitude * (float)Math.Pow(2, 10 * t) * (float)Math.Sin((t * duration - s0) * TwoPi / period));
            if (t < 0f)
                return -0.5f * (amplitude * (float)Math.Pow(2, 10 * t) * (float)Math.Sin((t * duration - s0) * TwoPi / period));
            return amplitude * (float)Math.Pow(2, -10 * t) * (float)Math.Sin((t * duration - s0) * TwoPi / period) * 0.5f + 1f;
        }
    }
}
