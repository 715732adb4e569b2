/*
 * A component that forwards each float raised by its event asset to the serialized `OnInvoked`
 * event.
 */
using UnityEngine;
using RenteVio.Internal.DataBank.Preprocessors;

namespace RenteVio.Internal.DataBank.BasicTypes
{
    [AddComponentMenu("RenteVio/Databank/EventListener/FloatScriptableEventListener")]
    public class FloatScriptableEventListener : ScriptableEventListenerBase<float, FloatScriptableEvent>
    {
        public FloatUnityEvent OnInvoked;

        protected override void OnRaiseEvents(float value)
        {
            OnInvoked.Invoke(value);
        }
    }
}
