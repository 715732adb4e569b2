/*
 * Scene component that forwards each change of a string data asset to the OnChanged event; the
 * generic base decides when OnRaiseEvents runs.
 */
using RenteVio.Internal.DataBank.BasicTypes;
using RenteVio.Internal.Utilities;
using UnityEngine;

namespace RenteVio.Internal.DataBank.BasicTypes
{
    [AddComponentMenu(Constants.ToolPath + "/DataListener/StringScriptableDataListener")]
    public class StringScriptableDataListener : ScriptableDataListener<string, StringScriptableData>
    {
        public StringUnityEvent OnChanged;
        protected override void OnRaiseEvents(string value)
        {
            OnChanged?.Invoke(value);
        }
    }
}
