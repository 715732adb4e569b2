using System;
using UnityEngine;

namespace RenteVio.Internal.DataBank
{
    /// <summary>
    /// Backing event handler for <see cref="DataBank"/>
    /// </summary>
    [CreateAssetMenu(fileName = "ScriptableEvent", menuName = "RenteVio/Databank/Event/Event")]
    public class ScriptableEvent : BaseScriptableEvent, IEvent
    {
        #region IEvent

        /// <summary>
        /// Event fired without arguments
        /// </summary>
        public event Action OnInvoked
        {
            // Handlers stored in the untyped table; reached by Invoke on this asset or any
            // accessor with the same key.
            add => EventProvider.RegisterEvent(Key, value);
            remove => EventProvider.UnregisterEvent(Key, value);
        }

        #endregion

        /// <summary>
        /// Invokes all <see cref="OnInvoked"/> subscribers .
        /// </summary>
        public override void Invoke() => EventProvider.Invoke(Key);

        /// <summary>
        /// Adds a subscriber to <see cref="OnInvoked"/>.
        /// </summary>
        public void Subscribe(Action action) => OnInvoked += action;

        /// <summary>
        /// Removes a subscriber from <see cref="OnInvoked"/>.
        /// </summary>
        public void Unsubscribe(Action action) => OnInvoked -= action;
    }
}
