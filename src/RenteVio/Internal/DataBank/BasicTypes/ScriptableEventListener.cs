/*
 * A parameterless event listener that subscribes to a `ScriptableEvent` while the component is
 * enabled and relays each raise to the serialized `OnInvoked` `UnityEvent`. `m_event` is a public
 * field, but reassigning it while enabled does not move the subscription. The handle still held is
 * the one subscribed in `OnEnable`, and `OnDisable` and `OnDestroy` unsubscribe from whichever
 * asset the field names then.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace RenteVio.Internal.DataBank.BasicTypes
{
    [AddComponentMenu("RenteVio/Databank/EventListener/ScriptableEventListener")]
    public class ScriptableEventListener : MonoBehaviour
    {
        public ScriptableEvent m_event = null;
        public UnityEvent OnInvoked;

        private void OnRaiseScriptableEvents()
        {
            OnInvoked.Invoke();
        }

        void OnEnable()
        {
            if (m_event != null)
            {
                // Subscription happens per enable; there is no replay of past raises.
                m_event.Subscribe(OnRaiseScriptableEvents);
            }
            else
            {
                // A null event asset only logs a warning, and the component keeps running
                // silently.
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
                // `OnDisable` has already run for an enabled object being destroyed, so this is a
                // repeat unsubscribe.
                m_event.Unsubscribe(OnRaiseScriptableEvents);
            }
            else
            {
                Debug.LogWarning(this.GetType().Name + " " + this.gameObject.name + " has a null value for m_event, " + this.gameObject.name);
            }
        }
    }

}
