/*
 * A generic base for typed event listeners. It subscribes the subclass's `OnRaiseEvents` to a
 * `ScriptableEvent<T>` asset in `OnEnable` and removes it in `OnDisable` and `OnDestroy`.
 * Subclasses only choose which Unity event receives the payload. Unlike the data listener base, it
 * has no raise-on-enable step and no runtime asset swap.
 */
using UnityEngine;
using System;

namespace RenteVio.Internal.DataBank.BasicTypes
{
    public abstract class ScriptableEventListenerBase<T, D> : MonoBehaviour where D : ScriptableEvent<T>
    {
        [SerializeField] D m_event = null;
        /// <summary>
        /// Called with each payload raised while the component is enabled.
        /// </summary>
        protected abstract void OnRaiseEvents(T value);
    
        void OnEnable()
        {
            if (m_event != null)
            {
                m_event.Subscribe(OnRaiseEvents);
            }
            else
            {
                // A missing asset leaves the listener inert and logs the component type and object
                // name.
                Debug.LogWarning(this.GetType().Name + " " + this.gameObject.name + " has a null value for m_event, " + this.gameObject.name);
            }
        }

        void OnDisable()
        {
            if (m_event != null)
            {
                m_event.Unsubscribe(OnRaiseEvents);
            }
            else
            {
                Debug.LogWarning(this.GetType().Name + " " + this.gameObject.name + " has a null value for m_event, " + this.gameObject.name);
            }
        }

        void OnDestroy()
        {
            if (m_event != null)
            {
                // This runs after `OnDisable` for an enabled object, so the handler has usually
                // been removed already.
                m_event.Unsubscribe(OnRaiseEvents);
            }
            else
            {
                Debug.LogWarning(this.GetType().Name + " " + this.gameObject.name + " has a null value for m_event, " + this.gameObject.name);
            }
        }
    }
}
