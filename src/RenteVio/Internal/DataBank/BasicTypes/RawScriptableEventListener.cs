/*
 * An untyped event listener that binds to any `BaseScriptableEvent` and re-raises each payload as
 * an object through `OnInvoked`. The subscription follows the component's enabled state, which it
 * sets in `OnEnable` and clears in `OnDisable` and `OnDestroy`. It has no raise-on-enable step, so
 * only events raised while enabled reach `OnInvoked`.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System;

namespace RenteVio.Internal.DataBank.BasicTypes
{
    [AddComponentMenu("RenteVio/Databank/EventListener/RawScriptableEventListener")]
    public class RawScriptableEventListener : MonoBehaviour
    {
        [SerializeField] BaseScriptableEvent m_event = null;
        public ObjectUnityEvent OnInvoked = new ObjectUnityEvent();

        private void OnRaiseScriptableEvents(object value)
        {
            OnInvoked.Invoke(value);
        }

        void OnEnable()
        {
            if (m_event != null)
            {
                // Subscribing only here, never in `Awake`, means a component that starts disabled
                // receives nothing until it is enabled.
                m_event.Subscribe(OnRaiseScriptableEvents);
            }
            else
            {
                // A missing event asset is logged on every enable, disable and destroy, not just
                // once.
                Debug.LogWarning(this.GetType().Name + " " + this.gameObject.name + " has a null value for m_event, " + this.gameObject.name);
            }
        }

        void OnDisable()
        {
            if (m_event != null)
            {
                m_event.Unsubscribe(OnRaiseScriptableEvents);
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
                // Unity calls `OnDisable` before `OnDestroy` for an enabled object, so this
                // repeats the same unsubscribe.
                m_event.Unsubscribe(OnRaiseScriptableEvents);
            }
            else
            {
                Debug.LogWarning(this.GetType().Name + " " + this.gameObject.name + " has a null value for m_event, " + this.gameObject.name);
            }
        }
    }

}
