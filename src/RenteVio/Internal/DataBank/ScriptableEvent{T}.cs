using System;
using UnityEngine;
using UnityEngine.Events;

namespace RenteVio.Internal.DataBank
{
    /// <summary>
    /// Backing event handler for <see cref="DataBank"/>
    /// </summary>
    public class ScriptableEvent<T> : BaseScriptableEvent, 
        IEvent<T>
    {
        /// <summary>
        /// Positional value paired with this <see cref="ScriptableEvent{T}"/>.
        /// </summary>
        public T m_eventValue;
        
        #region IEvent

        /// <summary>
        /// Event fired with a <see cref="T"/> value
        /// </summary>
        public event Action<T> OnInvoked
        {
            // Typed handlers; the parameterless Invoke does not reach them.
            add => EventProvider<T>.RegisterEvent(Key, value);
            remove => EventProvider<T>.UnregisterEvent(Key, value);
        }

        #endregion

        /// <summary>
        /// Invokes all subscribers with no parameters for this event
        /// </summary>
        public override void Invoke() => EventProvider.Invoke(Key);

        /// <summary>
        /// Invokes all subscribers with a <see cref="T"/> as parameter.
        /// </summary>
        public void Invoke(T value) => EventProvider<T>.Invoke(Key, value);

        /// <summary>
        /// Invokes all subscribers with a <see cref="GameObject"/> as parameter.
        /// </summary>
        public void Invoke(GameObject g) => EventProvider<T>.Invoke(Key, (T)(object)g);

        /// <summary>
        /// Invokes all subscribers with a <see cref="UnityEngine.Object"/> as parameter.
        /// </summary>
        public void Invoke(UnityEngine.Object o) => EventProvider<T>.Invoke(Key, (T)(object)o);

        /// <summary>
        /// Adds a subscriber to <see cref="OnInvoked"/>.
        /// </summary>
        public void Subscribe(Action<T> action) => OnInvoked += action;

        /// <summary>
        /// Removes a subscriber from <see cref="OnInvoked"/>.
        /// </summary>
        public void Unsubscribe(Action<T> action) => OnInvoked -= action;
    }

    /// <summary>
    /// Backing event handler for <see cref="DataBank"/>
    /// </summary>
    public abstract class BaseScriptableEvent : ReferenceBase
    {
        /// <summary>
        /// Invokes all subscribers with no parameters for this event
        /// </summary>
        public abstract void Invoke();

        /// <summary>
        /// Link to <see cref="ScriptableData.OnRawValueChange"/>
        /// </summary>
        public event Action<object> OnRawInvoked
        {
            // Handlers here receive only invokes made through EventProvider<object> under this
            // key.
            add => EventProvider<object>.RegisterEvent(Key, value);
            remove => EventProvider<object>.UnregisterEvent(Key, value);
        }

        /// <summary>
        /// Adds a subscriber to <see cref="OnRawInvoked"/>.
        /// </summary>
        public void Subscribe(Action<object> action) => OnRawInvoked += action;

        /// <summary>
        /// Removes a subscriber from <see cref="OnRawInvoked"/>.
        /// </summary>
        public void Unsubscribe(Action<object> action) => OnRawInvoked -= action;
    }
}
