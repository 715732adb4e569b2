using System;
using System.Runtime.CompilerServices;

/// <summary>
/// A task that a subclass completes by calling SetResult, so callers can await anything that
/// reports its end through a callback or event. Continuations run on the thread that calls
/// SetResult.
/// </summary>
public class TaskBase
{
    private bool isCompleted;
    private Action continuation;

    public Awaitable GetAwaiter()
    {
        return new Awaitable(this);
    }

    /// <summary>
    /// Only the first call completes the task; later calls do nothing.
    /// </summary>
    protected void SetResult()
    {
        if (isCompleted) return;

        isCompleted = true;

        Action pending = continuation;
        continuation = null;
        pending?.Invoke();
    }

    /// <summary>
    /// What await uses: a completed task resumes the caller at once, otherwise the caller resumes
    /// when SetResult runs.
    /// </summary>
    public readonly struct Awaitable : INotifyCompletion
    {
        private readonly TaskBase task;

        public Awaitable(TaskBase task)
        {
            this.task = task;
        }

        public bool IsCompleted => task.isCompleted;

        public void OnCompleted(Action continuation)
        {
            if (task.isCompleted)
            {
                continuation();
                return;
            }

            task.continuation += continuation;
        }

        public void GetResult()
        {
        }
    }
}
