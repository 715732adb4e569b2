// Stand-in for UnityEngine: coroutines and yield instructions (WaitForSeconds, WaitUntil, ...), AsyncOperation.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    /// <summary>Checked once a frame, after Update, until keepWaiting is false.</summary>
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public virtual void Reset() { }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting => !predicate();
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting => predicate();
    }

    /// <summary>Waits in unscaled time (Time.realtimeSinceStartup).</summary>
    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        readonly float waitTime;
        float until = -1f;
        public WaitForSecondsRealtime(float time) { waitTime = time; }

        public override bool keepWaiting
        {
            get
            {
                if (until < 0f) until = Time.realtimeSinceStartup + waitTime;
                if (Time.realtimeSinceStartup < until) return true;
                until = -1f;
                return false;
            }
        }

        public override void Reset() => until = -1f;
    }

    /// <summary>A running coroutine; yield it to wait for its end.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal enum Wait { Frame, Seconds, FixedUpdate, EndOfFrame, Routine, Async }

        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string methodName;
        internal Coroutine parent;            // the coroutine that yielded this one as a nested enumerator
        internal bool done;
        internal Wait wait;
        internal int yieldFrame;              // frame (or phase count) at which it yielded
        internal float resumeTime;
        internal Coroutine waitingOn;
        internal AsyncOperation operation;
        internal readonly List<Coroutine> waiters = new List<Coroutine>();

        internal Coroutine() { }
    }

    /// <summary>
    /// This stub has only isDone and completed, and isDone turns true only through Complete;
    /// Unity's AsyncOperation also has progress, priority and allowSceneActivation.
    /// </summary>
    public class AsyncOperation : YieldInstruction
    {
        bool finished;
        Action<AsyncOperation> completedHandlers;

        public bool isDone => finished;

        /// <summary>Raised when the operation finishes; a handler added after that is called at once.</summary>
        public event Action<AsyncOperation> completed
        {
            add
            {
                if (finished) value?.Invoke(this);
                else completedHandlers += value;
            }
            remove { completedHandlers -= value; }
        }

        internal void Complete()
        {
            if (finished) return;
            finished = true;
            Action<AsyncOperation> handlers = completedHandlers;
            completedHandlers = null;
            handlers?.Invoke(this);
        }
    }

    /// <summary>The coroutine scheduler driven by the player loop.</summary>
    internal static class Coroutines
    {
        static readonly List<Coroutine> running = new List<Coroutine>();
        static int fixedPhases, endOfFramePhases;

        public static void Reset()
        {
            running.Clear();
            fixedPhases = endOfFramePhases = 0;
        }

        public static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName) =>
            Start(owner, routine, methodName, null);

        static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName, Coroutine parent)
        {
            if (owner.isDestroyed || !owner.gameObject.activeInHierarchy)
            {
                Debug.LogError($"Coroutine couldn't be started because the the game object '{owner.name}' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = owner, routine = routine, methodName = methodName, parent = parent };
            running.Add(c);
            Step(c);
            return c;
        }

        /// <summary>Runs the coroutine to its next yield and records what it waits for.</summary>
        static void Step(Coroutine c)
        {
            while (true)
            {
                if (c.done) return;
                bool more;
                try { more = c.routine.MoveNext(); }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    more = false;
                }
                if (c.done) return; // stopped from inside its own step
                if (!more) { Finish(c); return; }

                object y = c.routine.Current;
                c.yieldFrame = Time.frameCount;
                switch (y)
                {
                    case WaitForSeconds ws:
                        c.wait = Coroutine.Wait.Seconds;
                        c.resumeTime = Time.time + ws.seconds;
                        return;
                    case WaitForFixedUpdate _:
                        c.wait = Coroutine.Wait.FixedUpdate;
                        c.yieldFrame = fixedPhases;
                        return;
                    case WaitForEndOfFrame _:
                        c.wait = Coroutine.Wait.EndOfFrame;
                        c.yieldFrame = endOfFramePhases;
                        return;
                    case Coroutine other:
                        if (other.done) { c.wait = Coroutine.Wait.Frame; return; }
                        c.wait = Coroutine.Wait.Routine;
                        c.waitingOn = other;
                        other.waiters.Add(c);
                        return;
                    case IEnumerator nested:
                        Coroutine child = Start(c.owner, nested, null, c);
                        if (child == null || child.done) continue; // finished at once: carry on in this frame
                        c.wait = Coroutine.Wait.Routine;
                        c.waitingOn = child;
                        child.waiters.Add(c);
                        return;
                    case AsyncOperation op:
                        c.wait = op.isDone ? Coroutine.Wait.Frame : Coroutine.Wait.Async;
                        c.operation = op;
                        return;
                    default:
                        c.wait = Coroutine.Wait.Frame;
                        return;
                }
            }
        }

        static void Finish(Coroutine c)
        {
            c.done = true;
            running.Remove(c);
            foreach (Coroutine w in c.waiters.ToArray())
            {
                if (w.done || w.waitingOn != c) continue;
                w.waitingOn = null;
                Step(w);
            }
            c.waiters.Clear();
        }

        /// <summary>Stops a coroutine and the nested coroutines it is waiting on.</summary>
        static void Kill(Coroutine c)
        {
            if (c.done) return;
            c.done = true;
            running.Remove(c);
            if (c.waitingOn != null && c.waitingOn.parent == c) Kill(c.waitingOn);
            // Whoever waits on a stopped coroutine resumes at the next frame.
            foreach (Coroutine w in c.waiters)
            {
                if (w.done || w.waitingOn != c) continue;
                if (c.parent == w) { Kill(w); continue; }
                w.waitingOn = null;
                w.wait = Coroutine.Wait.Frame;
                w.yieldFrame = Time.frameCount;
            }
            c.waiters.Clear();
        }

        public static void Stop(MonoBehaviour owner, Coroutine c)
        {
            if (c == null || c.owner != owner) return;
            Kill(c);
        }

        public static void Stop(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (Coroutine c in running.ToArray())
                if (c.owner == owner && c.routine == routine) Kill(c);
        }

        public static void Stop(MonoBehaviour owner, string methodName)
        {
            foreach (Coroutine c in running.ToArray())
                if (c.owner == owner && c.methodName == methodName) Kill(c);
        }

        public static void StopAll(MonoBehaviour owner)
        {
            foreach (Coroutine c in running.ToArray())
                if (c.owner == owner) Kill(c);
        }

        /// <summary>After each fixed step's physics: resumes coroutines waiting for WaitForFixedUpdate.</summary>
        public static void RunFixed()
        {
            int phase = ++fixedPhases;
            foreach (Coroutine c in running.ToArray())
                if (!c.done && c.wait == Coroutine.Wait.FixedUpdate && c.yieldFrame < phase && OwnerAlive(c)) Step(c);
        }

        /// <summary>After Update: resumes coroutines that yielded null, WaitForSeconds, custom instructions
        /// (nested enumerators) or async operations, never in the frame they yielded.</summary>
        public static void RunUpdate()
        {
            foreach (Coroutine c in running.ToArray())
            {
                if (c.done || c.yieldFrame >= Time.frameCount || !OwnerAlive(c)) continue;
                switch (c.wait)
                {
                    case Coroutine.Wait.Frame:
                        Step(c);
                        break;
                    case Coroutine.Wait.Seconds:
                        if (Time.time >= c.resumeTime) Step(c);
                        break;
                    case Coroutine.Wait.Async:
                        if (c.operation.isDone) Step(c);
                        break;
                }
            }
        }

        /// <summary>At the end of the frame: resumes coroutines waiting for WaitForEndOfFrame.</summary>
        public static void RunEndOfFrame()
        {
            int phase = ++endOfFramePhases;
            foreach (Coroutine c in running.ToArray())
                if (!c.done && c.wait == Coroutine.Wait.EndOfFrame && c.yieldFrame < phase && OwnerAlive(c)) Step(c);
        }

        static bool OwnerAlive(Coroutine c)
        {
            if (!c.owner.isDestroyed && c.owner.gameObject.activeInHierarchy) return true;
            Kill(c);
            return false;
        }
    }
}
