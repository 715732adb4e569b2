/*
 * A component that passes each rotation change of its quaternion data asset straight to
 * `OnChanged`.
 */
using UnityEngine;
using RenteVio.Internal.DataBank.Preprocessors;

namespace RenteVio.Internal.DataBank.BasicTypes
{
    [AddComponentMenu("RenteVio/Databank/DataListener/QuaternionScriptableDataListener")]
    public class QuaternionScriptableDataListener : ScriptableDataListener<Quaternion, QuaternionScriptableData>
    {
        public QuaternionUnityEvent OnChanged;

        protected override void OnRaiseEvents(Quaternion value)
        {
            OnChanged.Invoke(value);
        }
    }

}
