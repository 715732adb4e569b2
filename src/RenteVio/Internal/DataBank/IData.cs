/*
 * Contracts for the data bank: a key and its display name, events with and without a payload, and
 * a readable, writable value that announces changes and supports a try-read.
 */
using System;

namespace RenteVio.Internal.DataBank
{
    public interface IKeyDisplayName
    {
        string KeyName { get; }
    }

    public interface IKey
    {
        object Key { get; }
    }

    public interface IEvent<T>
    {
        event Action<T> OnInvoked;
        void Invoke(T value);
    }

    public interface IEvent
    {
        event Action OnInvoked;
        void Invoke();
    }

    public interface IData<T>
    {
        T Value { get; set; }
        event Action<T> OnValueChange;

        bool TryGetValue(out T value);
    }
}
