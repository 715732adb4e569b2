// Stand-in for DOTween (DG.Tweening): the shortcut tweens on Transform and Material, and the UI and sprite modules.
using System;
using DG.Tweening.Core;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        /// <summary>
        /// Unlike DOTween, whose DOMove takes an optional snapping argument that rounds the tweened
        /// values to whole numbers, this stub has no such argument, so positions are never snapped;
        /// DOMoveX, DOMoveZ and DOLocalMoveY below lack it the same way.
        /// </summary>
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration) =>
            Tweens.Vector(target, () => target.position, x => target.position = x, endValue, duration);

        /// <summary>Only x moves; the other axes stay free for other tweens.</summary>
        public static Tweener DOMoveX(this Transform target, float endValue, float duration) =>
            Tweens.Float(target, () => target.position.x, x =>
            {
                Vector3 p = target.position;
                p.x = x;
                target.position = p;
            }, endValue, duration);

        public static Tweener DOMoveZ(this Transform target, float endValue, float duration) =>
            Tweens.Float(target, () => target.position.z, z =>
            {
                Vector3 p = target.position;
                p.z = z;
                target.position = p;
            }, endValue, duration);

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration) =>
            Tweens.Float(target, () => target.localPosition.y, y =>
            {
                Vector3 p = target.localPosition;
                p.y = y;
                target.localPosition = p;
            }, endValue, duration);

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration) =>
            Tweens.Vector(target, () => target.localScale, x => target.localScale = x, endValue, duration);

        public static Tweener DOScale(this Transform target, float endValue, float duration) =>
            DOScale(target, new Vector3(endValue, endValue, endValue), duration);

        public static Tweener DOScaleX(this Transform target, float endValue, float duration) =>
            Tweens.Float(target, () => target.localScale.x, x =>
            {
                Vector3 s = target.localScale;
                s.x = x;
                target.localScale = s;
            }, endValue, duration);

        public static Tweener DOScaleY(this Transform target, float endValue, float duration) =>
            Tweens.Float(target, () => target.localScale.y, y =>
            {
                Vector3 s = target.localScale;
                s.y = y;
                target.localScale = s;
            }, endValue, duration);

        /// <summary>
        /// Punches the scale by <paramref name="punch"/> and back, in vibrato-per-second swings that shrink and
        /// grow shorter toward the end (elasticity 0 to 1: how far the swings go past the start).
        /// </summary>
        public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f)
        {
            elasticity = Mathf.Clamp01(elasticity);
            float strength = punch.magnitude;
            int count = Math.Max(2, (int)(vibrato * duration));
            float decay = strength / count;
            var offsets = new Vector3[count];
            var durations = new float[count];
            float sum = 0f;
            for (int i = 0; i < count; i++)
            {
                durations[i] = duration * (i + 1) / count;
                sum += durations[i];
            }
            for (int i = 0; i < count; i++)
            {
                durations[i] *= duration / sum;
                if (i == count - 1) offsets[i] = Vector3.zero;
                else if (i == 0) offsets[i] = punch;
                else offsets[i] = ClampMagnitude(punch, i % 2 != 0 ? strength * elasticity : strength) * (i % 2 != 0 ? -1f : 1f);
                if (i < count - 1) strength -= decay;
            }

            Vector3 start = default;
            ValueTweener tweener = null;
            tweener = new ValueTweener(target, duration, () => start = target.localScale, f =>
            {
                float time = f * duration, segmentStart = 0f;
                int i = 0;
                while (i < count - 1 && time > segmentStart + durations[i]) segmentStart += durations[i++];
                Vector3 from = i == 0 ? Vector3.zero : offsets[i - 1];
                float e = EaseManager.Evaluate(tweener.easeType, time - segmentStart, durations[i], tweener.easeOvershootOrAmplitude, tweener.easePeriod);
                target.localScale = start + from + (offsets[i] - from) * e;
            }, null) { rawFraction = true };
            return tweener;
        }

        static Vector3 ClampMagnitude(Vector3 v, float maxLength) => v.magnitude > maxLength ? v.normalized * maxLength : v;

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) =>
            Tweens.Rotation(target, () => target.localRotation, x => target.localRotation = x, () => endValue, duration, mode);

        /// <summary>
        /// Turns to look at <paramref name="towards"/> (as seen when the tween starts); the constrained axis'
        /// difference is ignored (Y: turn only around the vertical).
        /// </summary>
        public static Tweener DOLookAt(this Transform target, Vector3 towards, float duration, AxisConstraint axisConstraint = AxisConstraint.None) =>
            Tweens.Rotation(target, () => target.rotation, x => target.rotation = x, () =>
            {
                Vector3 direction = towards - target.position;
                if (axisConstraint == AxisConstraint.X) direction.x = 0f;
                else if (axisConstraint == AxisConstraint.Y) direction.y = 0f;
                else if (axisConstraint == AxisConstraint.Z) direction.z = 0f;
                // The up vector is fixed to Vector3.up in this stub, whereas DOTween's DOLookAt
                // takes an optional up argument.
                return Quaternion.LookRotation(direction, Vector3.up).eulerAngles;
            }, duration, RotateMode.Fast);

        /// <summary>
        /// Moves to <paramref name="endValue"/> in <paramref name="numJumps"/> arcs of <paramref name="jumpPower"/>
        /// height: x and z linear, each half-arc OutQuad, the rise to the end height OutQuad. The Sequence itself
        /// eases OutQuad unless SetEase says otherwise.
        /// </summary>
        public static Sequence DOJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration)
        {
            if (numJumps < 1) numJumps = 1;
            int halves = numJumps * 2;
            Vector3 start = default;
            var path = new ValueTweener(target, duration, () => start = target.position, f =>
            {
                int half = Math.Min((int)(f * halves), halves - 1);
                float local = f * halves - half;
                if (half % 2 == 1) local = 1f - local;
                float arc = jumpPower * EaseManager.Evaluate(Ease.OutQuad, local, 1f, 0f, 0f);
                float rise = (endValue.y - start.y) * EaseManager.Evaluate(Ease.OutQuad, f, 1f, 0f, 0f);
                target.position = new Vector3(start.x + (endValue.x - start.x) * f, start.y + arc + rise, start.z + (endValue.z - start.z) * f);
            }, null) { rawFraction = true };
            Sequence s = DOTween.Sequence();
            s.DoAppend(path);
            return s.SetTarget(target).SetEase(Ease.OutQuad);
        }

        public static Tweener DOColor(this Material target, Color endValue, float duration) =>
            Tweens.Color(target, () => target.color, x => target.color = x, endValue, duration);
    }

    public static class DOTweenModuleUI
    {
        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration) =>
            Tweens.Float(target, () => target.alpha, x => target.alpha = x, endValue, duration);

        public static Tweener DOColor(this Image target, Color endValue, float duration) =>
            Tweens.Color(target, () => target.color, x => target.color = x, endValue, duration);

        /// <summary>The end value is clamped to 0..1.</summary>
        public static Tweener DOFillAmount(this Image target, float endValue, float duration) =>
            Tweens.Float(target, () => target.fillAmount, x => target.fillAmount = x, Mathf.Clamp01(endValue), duration);

        /// <summary>
        /// DOTween's Slider DOValue also takes an optional snapping argument; this stub has none,
        /// so the slider always gets unrounded values.
        /// </summary>
        public static Tweener DOValue(this Slider target, float endValue, float duration) =>
            Tweens.Float(target, () => target.value, x => target.value = x, endValue, duration);
    }

    public static class DOTweenModuleSprite
    {
        /// <summary>Tweens only the alpha of the sprite's colour.</summary>
        public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration) =>
            Tweens.Float(target, () => target.color.a, a =>
            {
                Color c = target.color;
                c.a = a;
                target.color = c;
            }, endValue, duration);
    }
}
