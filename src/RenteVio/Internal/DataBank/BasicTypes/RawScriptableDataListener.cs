/*
 * An untyped listener that binds to any non-generic `ScriptableData` and relays each value as an
 * object through a serialized `ObjectUnityEvent`. It subscribes while enabled and unsubscribes on
 * disable and destroy. When `raiseOnEnable` is set, it also pushes the current value at enable
 * time.
 */
using UnityEngine;
using System;
using UnityEngine.Events;

namespace RenteVio.Internal.DataBank.BasicTypes
{
    [AddComponentMenu("RenteVio/Databank/DataListener/RawScriptableDataListener")]
    public class RawScriptableDataListener : MonoBehaviour
    {
        [SerializeField] ScriptableData m_data = null;
        /// <summary>
        /// When true, receivers get the current value as soon as the component enables, not only on
        /// later changes.
        /// </summary>
        [SerializeField] bool raiseOnEnable = false;
        [SerializeField] ObjectUnityEvent m_event = new ObjectUnityEvent();

        protected void OnRaiseEvents(object value)
        {
            m_event.Invoke(value);
        }

        void OnEnable()
        {
            if (m_data != null)
            {
                m_data.Subscribe(OnRaiseEvents);
                if (raiseOnEnable)
                {
                    // `Convert.ChangeType` coerces the stored value to the asset's declared
                    // `DataType` before it is raised. It throws if the value is null and
                    // `DataType` is a value type.
                    OnRaiseEvents(Convert.ChangeType(m_data.Value, m_data.DataType));
                }
            }
            else
            {
                // A missing asset only logs a warning, so the component stays active but never
                // relays anything.
                Debug.LogWarning(this.GetType().Name + " " + this.gameObject.name + " has a null value for m_data, " + this.gameObject.name);
            }
        }

        void OnDisable()
        {
            if (m_data != null)
            {
                // Unsubscribing here keeps a disabled listener from invoking its event. The next
                // `OnEnable` subscribes again.
                m_data.Unsubscribe(OnRaiseEvents);
            }
            else
            {
                Debug.LogWarning(this.GetType().Name + " " + this.gameObject.name + " has a null value for m_data, " + this.gameObject.name);
            }
        }

        void OnDestroy()
        {
            if (m_data != null)
            {
                // When an enabled object is destroyed, Unity runs `OnDisable` first, so this is a
                // second `Unsubscribe` call for the same handler.
                m_data.Unsubscribe(OnRaiseEvents);
            }
            else
            {
                Debug.LogWarning(this.GetType().Name + " " + this.gameObject.name + " has a null value for m_data, " + this.gameObject.name);
            }
        }
    }

}
