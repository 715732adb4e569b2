// Stand-in for DOTween (DG.Tweening): Tween, Tweener and Sequence, the timelines that the tween manager advances each frame.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;
using Object = UnityEngine.Object;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// How a move along a timeline treats callbacks: a frame update fires them all; a jump (Complete) fires only
    /// the OnComplete of nested tweens that reach their end; a rewind fires none.
    /// </summary>
    internal enum UpdateMode
    {
        Update,
        Goto,
        Rewind
    }

    /// <summary>
    /// A tween: a timeline of <see cref="duration"/> seconds, played <see cref="loops"/> times after a delay.
    /// A new tween plays at once and is killed when it completes (DOTween's defaults); a tween added to a
    /// Sequence is driven by the sequence instead.
    /// </summary>
    public abstract class Tween
    {
        public TweenCallback onComplete;
        internal TweenCallback onStart, onRewind;
        internal object target, id;

        internal float duration;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease easeType;
        internal float easeOvershootOrAmplitude = EaseManager.DefaultOvershoot, easePeriod;
        internal float delay, elapsedDelay;
        internal bool delayComplete = true;
        internal bool isIndependentUpdate, isSpeedBased, autoKill = true;
        internal bool active = true, isPlaying = true, isComplete, startupDone, playedOnce, creationLocked;
        internal Sequence sequenceParent;
        internal int completedLoops;
        internal float position;

        protected Tween(Ease ease)
        {
            easeType = ease;
            TweenManager.Add(this);
        }

        internal bool IsSequenced => sequenceParent != null;

        internal float FullDuration => loops == -1 ? float.PositiveInfinity : duration * loops;

        /// <summary>Reads the start values; false when there is nothing to play (the tween is then killed).</summary>
        internal abstract bool Startup();

        /// <summary>Sets the targets to the state at <paramref name="pos"/> seconds into loop <paramref name="loop"/>.</summary>
        internal abstract void Apply(int loop, float pos, UpdateMode mode);

        /// <summary>Moves back to the start of the first loop, setting the start state.</summary>
        internal abstract void RewindTargets();

        /// <summary>DOTween's safe mode: a tween whose target was destroyed is not played.</summary>
        internal virtual bool TargetDestroyed() => IsDestroyed(target);

        internal static bool IsDestroyed(object o) => o is Object unityObject && unityObject == null;

        internal bool Backwards(int loop) => loopType == LoopType.Yoyo && loop % 2 == 1;

        /// <summary>One frame of a top-level tween: the delay first, then the timeline.</summary>
        internal void Update(float deltaTime)
        {
            if (!active || !isPlaying || IsSequenced) return;
            if (TargetDestroyed())
            {
                DoKill();
                return;
            }
            if (!delayComplete)
            {
                elapsedDelay += deltaTime;
                if (elapsedDelay < delay) return;
                deltaTime = elapsedDelay - delay;
                elapsedDelay = delay;
                delayComplete = true;
            }
            if (!Begin()) return;
            if (!playedOnce)
            {
                playedOnce = true;
                Fire(onStart);
                if (!active || !isPlaying) return;
            }

            int loop = completedLoops;
            float pos = position + deltaTime;
            bool complete;
            if (duration <= 0f)
            {
                complete = loops != -1;
                if (complete) loop = loops - 1;
                pos = 0f;
            }
            else
            {
                while (pos >= duration && (loops == -1 || loop < loops - 1))
                {
                    pos -= duration;
                    loop++;
                }
                complete = loops != -1 && pos >= duration;
                if (complete) pos = duration;
            }
            if (Goto(loop, pos, UpdateMode.Update) && complete) Finish();
        }

        /// <summary>Startup on first play; a tween with nothing to play is killed.</summary>
        bool Begin()
        {
            if (startupDone) return true;
            startupDone = creationLocked = true;
            if (Startup()) return true;
            DoKill();
            return false;
        }

        /// <summary>Applies a top-level position; false if the tween failed, was killed or was moved meanwhile.</summary>
        bool Goto(int loop, float pos, UpdateMode mode)
        {
            completedLoops = loop;
            position = pos;
            try
            {
                Apply(loop, pos, mode);
            }
            catch (Exception e)
            {
                Debug.LogWarning("DOTween safe mode: a tween failed and was killed ► " + e.Message);
                DoKill();
                return false;
            }
            return active && completedLoops == loop && position == pos;
        }

        void Finish()
        {
            isComplete = true;
            isPlaying = false;
            Fire(onComplete);
            if (active && isComplete && autoKill) DoKill();
        }

        /// <summary>Moves a nested tween to <paramref name="time"/> seconds of its whole timeline (its parent's order).</summary>
        internal void GotoNested(float time, UpdateMode mode)
        {
            if (!active || TargetDestroyed()) return; // safe mode keeps the sequence going without it
            try
            {
                if (!startupDone)
                {
                    startupDone = creationLocked = true;
                    if (!Startup()) return;
                }
                if (!playedOnce && mode == UpdateMode.Update)
                {
                    playedOnce = true;
                    Fire(onStart);
                }
                int loop = duration > 0f ? Math.Min((int)(time / duration), loops - 1) : loops - 1;
                float pos = duration > 0f ? Math.Min(time - loop * duration, duration) : 0f;
                bool wasComplete = isComplete;
                isComplete = time >= FullDuration;
                completedLoops = loop;
                position = pos;
                Apply(loop, pos, mode);
                if (isComplete && !wasComplete && mode != UpdateMode.Rewind) Fire(onComplete);
            }
            catch (Exception e)
            {
                Debug.LogWarning("DOTween safe mode: a nested tween failed and was skipped ► " + e.Message);
            }
        }

        internal void KillTween(bool complete)
        {
            if (!active || IsSequenced) return;
            if (complete)
            {
                CompleteTween();
                if (!active) return;
            }
            DoKill();
        }

        internal virtual void DoKill()
        {
            active = false;
            isPlaying = false;
        }

        /// <summary>Jumps to the end of the last loop (not for infinite loops) and fires OnComplete.</summary>
        internal void CompleteTween()
        {
            if (!active || IsSequenced || loops == -1 || isComplete) return;
            if (!Begin()) return;
            elapsedDelay = delay;
            delayComplete = true;
            if (Goto(loops - 1, duration, UpdateMode.Goto)) Finish();
        }

        internal void PlayTween()
        {
            if (active && !IsSequenced && !isComplete) isPlaying = true;
        }

        internal void PauseTween()
        {
            if (active && !IsSequenced) isPlaying = false;
        }

        /// <summary>Back to the start, delay included, paused; OnRewind fires if it had moved.</summary>
        internal void RewindTween()
        {
            if (!active || IsSequenced) return;
            isPlaying = false;
            if (delay > 0f)
            {
                elapsedDelay = 0f;
                delayComplete = false;
            }
            if (startupDone && position <= 0f && completedLoops <= 0 && !isComplete) return;
            bool moved = startupDone;
            if (!Begin()) return;
            completedLoops = 0;
            position = 0f;
            isComplete = false;
            try
            {
                RewindTargets();
            }
            catch (Exception e)
            {
                Debug.LogWarning("DOTween safe mode: a tween failed and was killed ► " + e.Message);
                DoKill();
                return;
            }
            if (moved) Fire(onRewind);
        }

        internal void RestartTween()
        {
            if (!active || IsSequenced) return;
            RewindTween();
            if (active) isPlaying = true;
        }

        /// <summary>DOTween's safe mode: an exception in a callback is logged and the tween goes on.</summary>
        internal static void Fire(TweenCallback callback)
        {
            if (callback == null) return;
            try
            {
                callback();
            }
            catch (Exception e)
            {
                Debug.LogWarning("DOTween safe mode: an error inside a tween callback was taken care of ► " + e);
            }
        }
    }

    /// <summary>
    /// A tween of one value (or a few, as DOJump and DOPunchScale): the start is read when it starts, after
    /// its delay, and each frame sets the eased value. Default ease OutQuad.
    /// </summary>
    public abstract class Tweener : Tween
    {
        internal Tweener() : base(Ease.OutQuad)
        {
        }
    }

    internal sealed class ValueTweener : Tweener
    {
        readonly Object owner;
        readonly Action startup;
        readonly Action<float> apply;
        readonly Func<float> distance;

        /// <summary>When set, apply gets the plain time fraction and eases by itself.</summary>
        internal bool rawFraction;

        /// <param name="owner">The object whose value is tweened (its destruction kills the tween).</param>
        /// <param name="startup">Reads the start value.</param>
        /// <param name="apply">Sets the value for an eased fraction, 0 at the start and 1 at the end.</param>
        /// <param name="distance">The amount the value travels, for SetSpeedBased; null if not speed-based.</param>
        internal ValueTweener(Object owner, float duration, Action startup, Action<float> apply, Func<float> distance)
        {
            this.owner = owner;
            target = owner;
            this.duration = duration;
            this.startup = startup;
            this.apply = apply;
            this.distance = distance;
        }

        internal override bool TargetDestroyed() => IsDestroyed(owner) || IsDestroyed(target);

        internal override bool Startup()
        {
            startup();
            if (isSpeedBased && distance != null) duration = duration > 0f ? distance() / duration : 0f;
            return true;
        }

        internal override void Apply(int loop, float pos, UpdateMode mode)
        {
            bool backwards = Backwards(loop);
            if (duration <= 0f)
            {
                apply(backwards ? 0f : 1f);
                return;
            }
            float time = backwards ? duration - pos : pos;
            apply(rawFraction ? time / duration : EaseManager.Evaluate(easeType, time, duration, easeOvershootOrAmplitude, easePeriod));
        }

        internal override void RewindTargets() => Apply(0, 0f, UpdateMode.Rewind);
    }

    /// <summary>
    /// A timeline of tweens, intervals and callbacks. Nested tweens start (read their start values) when the
    /// sequence reaches them; callbacks fire when it passes their position. Default ease Linear.
    /// </summary>
    public sealed class Sequence : Tween
    {
        sealed class Item
        {
            internal float start;
            internal Tween tween;
            internal TweenCallback callback;
        }

        readonly List<Item> items = new List<Item>();
        float lastTweenInsertTime;
        int cursorLoop;
        float cursor;
        bool cursorFresh = true; // at the start of a loop: items at the cursor itself still count

        internal Sequence() : base(Ease.Linear)
        {
        }

        internal void DoInsert(float atPosition, Tween t)
        {
            if (creationLocked || t == null || !t.active || t.IsSequenced || t == this) return;
            atPosition += t.delay;
            lastTweenInsertTime = atPosition;
            t.sequenceParent = this;
            t.creationLocked = true;
            t.autoKill = false;
            if (t.loops == -1) t.loops = 1;
            t.delay = t.elapsedDelay = 0f;
            t.delayComplete = true;
            t.isSpeedBased = false; // DOTween: speed-based has no effect on nested tweens
            Add(new Item { start = atPosition, tween = t });
            duration = Math.Max(duration, atPosition + t.FullDuration);
        }

        internal void DoJoin(Tween t) => DoInsert(lastTweenInsertTime, t);

        internal void DoAppend(Tween t) => DoInsert(duration, t);

        internal void DoInsertCallback(float atPosition, TweenCallback callback)
        {
            if (creationLocked || callback == null) return;
            lastTweenInsertTime = atPosition;
            Add(new Item { start = atPosition, callback = callback });
            duration = Math.Max(duration, atPosition);
        }

        internal void DoAppendInterval(float interval)
        {
            if (creationLocked) return;
            lastTweenInsertTime = duration;
            duration += interval;
        }

        /// <summary>A Sequence's SetDelay: everything moves later by the interval.</summary>
        internal void DoPrependInterval(float interval)
        {
            lastTweenInsertTime = 0f;
            duration += interval;
            foreach (Item item in items) item.start += interval;
        }

        void Add(Item item)
        {
            int i = items.Count;
            while (i > 0 && items[i - 1].start > item.start) i--;
            items.Insert(i, item);
        }

        internal override bool Startup() => items.Count > 0 || onStart != null || onComplete != null || onRewind != null;

        internal override void Apply(int loop, float pos, UpdateMode mode)
        {
            if (loop < cursorLoop) RewindTargets();
            while (cursorLoop < loop)
            {
                float end = Backwards(cursorLoop) ? 0f : duration;
                Seek(end, mode);
                cursorLoop++;
                if (loopType == LoopType.Restart)
                {
                    Seek(0f, UpdateMode.Rewind);
                    cursorFresh = true;
                }
                if (!active) return;
            }
            float time = Backwards(loop) ? duration - pos : pos;
            float to = duration > 0f ? duration * EaseManager.Evaluate(easeType, time, duration, easeOvershootOrAmplitude, easePeriod) : 0f;
            Seek(to, mode);
        }

        internal override void RewindTargets()
        {
            Seek(0f, UpdateMode.Rewind);
            cursorLoop = 0;
            cursorFresh = true;
        }

        /// <summary>Moves the cursor to <paramref name="to"/>, setting each item it crosses, in time order.</summary>
        void Seek(float to, UpdateMode mode)
        {
            float from = cursor;
            bool fresh = cursorFresh;
            cursor = to;
            cursorFresh = false;
            if (to == from && !fresh) return;
            bool fire = mode == UpdateMode.Update;
            Item[] list = items.ToArray();
            if (to >= from)
            {
                foreach (Item item in list)
                {
                    if (item.callback != null)
                    {
                        if (fire && (fresh ? item.start >= from : item.start > from) && item.start <= to) Fire(item.callback);
                    }
                    else if (to >= item.start && from <= item.start + item.tween.FullDuration)
                    {
                        item.tween.GotoNested(Math.Min(to - item.start, item.tween.FullDuration), mode);
                    }
                    if (!active) return;
                }
            }
            else
            {
                for (int i = list.Length - 1; i >= 0; i--)
                {
                    Item item = list[i];
                    if (item.callback != null)
                    {
                        if (fire && (fresh ? item.start <= from : item.start < from) && item.start >= to) Fire(item.callback);
                    }
                    else if (from >= item.start && to <= item.start + item.tween.FullDuration)
                    {
                        item.tween.GotoNested(Math.Max(to - item.start, 0f), mode);
                    }
                    if (!active) return;
                }
            }
        }

        internal override void DoKill()
        {
            base.DoKill();
            foreach (Item item in items)
                if (item.tween != null) item.tween.DoKill();
        }
    }
}
