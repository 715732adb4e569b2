/*
 * A generic base for typed data listeners. It subscribes the subclass's `OnRaiseEvents` to a
 * `ScriptableData<T>` asset while the component is enabled, and can push the current value at
 * enable time. Subclasses only decide which Unity events to fire for a value. `SetData` keeps the
 * subscription consistent when the asset is swapped at runtime.
 */
using UnityEngine;
using UnityEngine.Events;

namespace RenteVio.Internal.DataBank.BasicTypes
{
    public abstract class ScriptableDataListener<T, D> : MonoBehaviour where D : ScriptableData<T>
    {
        [SerializeField] D m_data = null;
        [SerializeField] bool raiseOnEnable = false;
        [SerializeField] bool raiseOnSet = true;
        /// <summary>
        /// Subclasses receive every change while subscribed, plus the current value on enable when
        /// `raiseOnEnable` is set.
        /// </summary>
        protected abstract void OnRaiseEvents(T value);

        /// <summary>
        /// Swaps the asset; an enabled listener moves its subscription from the old asset to the new one.
        /// </summary>
        public void SetData(D data)
        {
            // A disabled listener holds no subscription, so it unsubscribes only while active.
            // `OnEnable` later subscribes to whatever `m_data` names at that point.
            if (isActiveAndEnabled && m_data != null) m_data.Unsubscribe(OnRaiseEvents);
            m_data = data;
            // A null argument simply leaves the listener detached.
            if (isActiveAndEnabled && m_data != null) m_data.Subscribe(OnRaiseEvents);
        }

        void OnEnable()
        {
            if (m_data != null)
            {
                m_data.Subscribe(OnRaiseEvents);
                if (raiseOnEnable)
                {
                    // The typed `Value` is passed directly, so unlike the raw listener there is no
                    // type conversion.
                    OnRaiseEvents(m_data.Value);
                }
            }
            else
            {
                Debug.LogWarning(this.GetType().Name + " " + this.gameObject.name + " has a null value for m_data, " + this.gameObject.name);
            }
        }

        void OnDisable()
        {
            if (m_data != null)
            {
                // Unsubscribing on disable pairs with the subscribe in `OnEnable`, so each enable
                // cycle adds exactly one handler.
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
                m_data.Unsubscribe(OnRaiseEvents);
            }
            else
            {
                Debug.LogWarning(this.GetType().Name + " " + this.gameObject.name + " has a null value for m_data, " + this.gameObject.name);
            }
        }
    }

}
