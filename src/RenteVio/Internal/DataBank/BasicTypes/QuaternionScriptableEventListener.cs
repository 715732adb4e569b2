/*
 * A component that forwards each quaternion raised by its event asset to `OnInvoked`, which is
 * serialized in the inspector.
 */
using System.Collections; using UnityEngine;  using RenteVio.Internal.DataBank.Preprocessors;

namespace RenteVio.Internal.DataBank.BasicTypes
{
    [AddComponentMenu("RenteVio/Databank/DataListener/QuaternionScriptableEventListener")]
    public class QuaternionScriptableEventListener : ScriptableEventListenerBase<Quaternion, QuaternionScriptableEvent>
    {
        public QuaternionUnityEvent OnInvoked;

        protected override void OnRaiseEvents(Quaternion value)
        {
            OnInvoked.Invoke(value);
        }
    }
}
