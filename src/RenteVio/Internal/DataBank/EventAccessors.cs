using System;
using UnityEngine;

namespace RenteVio.Internal.DataBank
{
    /// <summary>
    /// An abstract accessor for <see cref="IEvent"/> via <see cref="IKey.Key"/>
    /// </summary>
    [Serializable]
    public abstract class EventAccessorBase:
        IKeyDisplayName
    { 
        #region IKeyDisplayName

        /// <summary>
        /// The key reference
        /// </summary>
        public string KeyName => eventKey;
        
        #endregion
   
        #region IKey

        /// <summary>
        /// The internal reference key
        /// </summary>
        public object Key => eventKey;

        #endregion

        /// <summary>
        /// Invokes all subscribers with no parameter for this event
        /// </summary>
        public abstract void Invoke();

        #region Private fields

        /// <summary>
        /// Serialised key of the referenced asset (<see cref="ReferenceBase.Key"/>)
        /// </summary>
        [SerializeField]
        protected string eventKey;

        #endregion
    }
    
    /// <summary>
    /// A string accessor for <see cref="IEvent"/> via <see cref="IKey.Key"/>.
    /// </summary>
    [Serializable]
    public class EventAccessor<T>:
        EventAccessorBase,
        IEvent<T>
    {
        #region IEvent

        /// <summary>
        /// Event fired with a <see cref="T"/> value
        /// </summary>
        public event Action<T> OnInvoked
        {
            // Handlers are stored per key and per T, so the same key with another T is a separate
            // event.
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
        /// <param name="value">Value passed as parameter to all <see cref="OnInvoked"/> subscribers.</param>
        public void Invoke(T value) => EventProvider<T>.Invoke(Key, value);
    }

    /// <summary>
    /// An accessor for <see cref="IEvent"/>
    /// </summary>
    [Serializable]
    public class EventAccessor:
        EventAccessorBase,
        IEvent
    {
        #region IEvent

        /// <summary>
        /// Event fired without arguments
        /// </summary>
        public event Action OnInvoked
        {
            // Registration is held by the shared provider under the key, so it survives this
            // accessor instance.
            add => EventProvider.RegisterEvent(Key, value);
            remove => EventProvider.UnregisterEvent(Key, value);
        }
        
        #endregion
        
        /// <summary>
        /// Invokes all <see cref="OnInvoked"/> subscribers .
        /// </summary>
        public override void Invoke() => EventProvider.Invoke(Key);
    }
}
