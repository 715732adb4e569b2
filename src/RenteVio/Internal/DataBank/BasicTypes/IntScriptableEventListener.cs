/*
 * A component that forwards each int raised by its event asset to the serialized `OnInvoked`
 * event.
 */
using UnityEngine;
using RenteVio.Internal.DataBank.Preprocessors;

namespace RenteVio.Internal.DataBank.BasicTypes
{
    [AddComponentMenu("RenteVio/Databank/EventListener/IntScriptableEventListener")]
    public class IntScriptableEventListener : ScriptableEventListenerBase<int, IntScriptableEvent>
    {
        public IntUnityEvent OnInvoked;

        protected override void OnRaiseEvents(int value)
        {
            OnInvoked.Invoke(value);
        }
    }
}
