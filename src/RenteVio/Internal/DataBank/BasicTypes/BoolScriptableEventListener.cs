/*
 * A component that forwards each boolean raised by its event asset to `OnInvoked`.
 */
using UnityEngine;

namespace RenteVio.Internal.DataBank.BasicTypes
{
    [AddComponentMenu("RenteVio/Databank/EventListener/BoolScriptableEventListener")]
    public class BoolScriptableEventListener : ScriptableEventListenerBase<bool, BoolScriptableEvent>
    {
        public BoolUnityEvent OnInvoked;
        protected override void OnRaiseEvents(bool value)
        {
            OnInvoked.Invoke(value);
        }
    }
}
