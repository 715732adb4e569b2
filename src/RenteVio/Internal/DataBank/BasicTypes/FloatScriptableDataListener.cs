/*
 * A component that passes each float data change straight on to `OnChanged`.
 */
using UnityEngine;
using RenteVio.Internal.DataBank.Preprocessors;

namespace RenteVio.Internal.DataBank.BasicTypes
{
    [AddComponentMenu("RenteVio/Databank/DataListener/FloatScriptableDataListener")]
    public class FloatScriptableDataListener : ScriptableDataListener<float, FloatScriptableData>
    {
        public FloatUnityEvent OnChanged;

        protected override void OnRaiseEvents(float value)
        {
            OnChanged.Invoke(value);
        }
    }

}
