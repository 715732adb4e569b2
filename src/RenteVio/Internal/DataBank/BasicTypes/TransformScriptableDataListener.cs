/*
 * Scene component that passes each change of a transform data asset, possibly a null reference, to
 * the OnChanged event, skipping it when that field is null.
 */
using RenteVio.Internal.DataBank.BasicTypes;
using RenteVio.Internal.Utilities;
using UnityEngine;

namespace RenteVio.Internal.DataBank.BasicTypes
{
    [AddComponentMenu(Constants.ToolPath + "/DataListener/TransformScriptableDataListener")]
    public class TransformScriptableDataListener : ScriptableDataListener<Transform, TransformScriptableData>
    {
        public TransformUnityEvent OnChanged;
        protected override void OnRaiseEvents(Transform value)
        {
            OnChanged?.Invoke(value);
        }
    }
}
