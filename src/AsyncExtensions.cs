/*
 * Lets Unity AsyncOperations and plain Action events be awaited: each wrapper subscribes a handler
 * that calls SetResult on its TaskBase when the operation completes or the event fires.
 */
using System;
using RenteVio.HomaBelly;
using UnityEngine;

public static class AsyncOperationUtils
{
    /// <summary>
    /// Builds a new task per call, so each await of the same operation adds its own completion
    /// handler.
    /// </summary>
    public static TaskBase.Awaitable GetAwaiter(this AsyncOperation asyncOperation)
    {
        return new AsyncOperationTask(asyncOperation).GetAwaiter();
    }


    private class AsyncOperationTask : TaskBase
    {
        public AsyncOperationTask(AsyncOperation operation)
        {
            operation.completed += OnOperationCompleted;
        }

        private void OnOperationCompleted(AsyncOperation operation)
        {
            SetResult();
        }
    }
}

public class EventTask : TaskBase
{
    /// <summary>
    /// The delegate is passed by ref so the += changes the caller's field; without ref only a local
    /// copy would get the handler.
    /// </summary>
    public EventTask(ref Action observedEvent)
    {
        void UnityActionWorkaroundToRAlsoEliminateIL2CPPCastError()
        {
            SetResult();
        }

        observedEvent += UnityActionWorkaroundToRAlsoEliminateIL2CPPCastError;
    }

    /// <summary>
    /// Hands the completion callback to the consumer, which chooses the event to attach it to.
    /// </summary>
    public EventTask(Action<Action> observerConsumer)
    {
        void UnityActionWorkaroundToRAlsoEliminateIL2CPPCastError()
        {
            SetResult();
        }

        observerConsumer(UnityActionWorkaroundToRAlsoEliminateIL2CPPCastError);
    }
}
