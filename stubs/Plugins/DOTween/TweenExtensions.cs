// Stand-in for DOTween (DG.Tweening): TweenSettingsExtensions (settings, callbacks, Sequence building) and TweenExtensions (control).
namespace DG.Tweening
{
    /// <summary>
    /// Settings chained on a new tween. As in DOTween, SetLoops, SetDelay and SetSpeedBased are ignored once the
    /// tween has started or was added to a Sequence, and a Sequence can only be built before it starts.
    /// </summary>
    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            if (t == null || !t.active) return t;
            t.easeType = ease;
            t.easeOvershootOrAmplitude = Core.EaseManager.DefaultOvershoot;
            t.easePeriod = 0f;
            return t;
        }

        /// <summary>With the overshoot (Back) or amplitude (Elastic) and the period (Elastic).</summary>
        public static T SetEase<T>(this T t, Ease ease, float amplitude, float period) where T : Tween
        {
            if (t == null || !t.active) return t;
            t.easeType = ease;
            t.easeOvershootOrAmplitude = amplitude;
            t.easePeriod = period;
            return t;
        }

        /// <summary>-1 loops forever; 0 counts as 1.</summary>
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            if (t == null || !t.active || t.creationLocked) return t;
            t.loops = loops < -1 ? -1 : loops == 0 ? 1 : loops;
            t.loopType = loopType;
            return t;
        }

        /// <summary>A Tweener waits before starting; a Sequence gets the delay as an interval at its start.</summary>
        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            if (t == null || !t.active || t.creationLocked) return t;
            if (t is Sequence s)
            {
                s.DoPrependInterval(delay);
                return t;
            }
            t.delay = delay;
            t.delayComplete = delay <= 0f;
            return t;
        }

        /// <summary>True: the tween runs on unscaled time (Time.timeScale does not slow it).</summary>
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
        {
            if (t == null || !t.active) return t;
            t.isIndependentUpdate = isIndependentUpdate;
            return t;
        }

        /// <summary>The duration becomes units per second; no effect on Sequences or nested tweens.</summary>
        public static T SetSpeedBased<T>(this T t) where T : Tween
        {
            if (t == null || !t.active || t.creationLocked) return t;
            t.isSpeedBased = true;
            return t;
        }

        public static T SetTarget<T>(this T t, object target) where T : Tween
        {
            if (t == null || !t.active) return t;
            t.target = target;
            return t;
        }

        public static T SetId<T>(this T t, object id) where T : Tween
        {
            if (t == null || !t.active) return t;
            t.id = id;
            return t;
        }

        /// <summary>Fired once, the first time the tween plays (after its delay).</summary>
        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t == null || !t.active) return t;
            t.onStart = action;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t == null || !t.active) return t;
            t.onComplete = action;
            return t;
        }

        /// <summary>Fired when the tween is rewound (Rewind or Restart) from a moved position.</summary>
        public static T OnRewind<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t == null || !t.active) return t;
            t.onRewind = action;
            return t;
        }

        /// <summary>Adds a tween at the end of the sequence.</summary>
        public static Sequence Append(this Sequence s, Tween t)
        {
            if (s != null && s.active) s.DoAppend(t);
            return s;
        }

        /// <summary>Adds a tween at the same position as the last one added.</summary>
        public static Sequence Join(this Sequence s, Tween t)
        {
            if (s != null && s.active) s.DoJoin(t);
            return s;
        }

        public static Sequence Insert(this Sequence s, float atPosition, Tween t)
        {
            if (s != null && s.active) s.DoInsert(atPosition, t);
            return s;
        }

        public static Sequence AppendInterval(this Sequence s, float interval)
        {
            if (s != null && s.active) s.DoAppendInterval(interval);
            return s;
        }

        public static Sequence AppendCallback(this Sequence s, TweenCallback callback)
        {
            if (s != null && s.active) s.DoInsertCallback(s.duration, callback);
            return s;
        }
    }

    /// <summary>
    /// Control of a playing tween. A tween nested in a Sequence is controlled through the Sequence only.
    /// </summary>
    public static class TweenExtensions
    {
        /// <summary>Kills the tween; with <paramref name="complete"/> it first jumps to its end (firing OnComplete).</summary>
        public static void Kill(this Tween t, bool complete = false) => t?.KillTween(complete);

        public static T Play<T>(this T t) where T : Tween
        {
            t?.PlayTween();
            return t;
        }

        public static T Pause<T>(this T t) where T : Tween
        {
            t?.PauseTween();
            return t;
        }

        /// <summary>Rewinds (delay included) and plays from the start.</summary>
        public static void Restart(this Tween t) => t?.RestartTween();

        /// <summary>False once the tween is paused, complete or killed.</summary>
        public static bool IsPlaying(this Tween t) => t != null && t.active && t.isPlaying;
    }
}
