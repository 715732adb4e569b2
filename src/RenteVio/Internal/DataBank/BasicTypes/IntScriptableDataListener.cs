using UnityEngine;
using RenteVio.Internal.DataBank.Preprocessors;

namespace RenteVio.Internal.DataBank.BasicTypes
{
    [AddComponentMenu("RenteVio/Databank/DataListener/IntScriptableDataListener")]
    public class IntScriptableDataListener : ScriptableDataListener<int, IntScriptableData>
    {
        public IntUnityEvent OnChanged;

        /// <summary>
        /// The changed value goes straight to `OnChanged`, with no extra filtering.
        /// </summary>
        protected override void OnRaiseEvents(int value)
        {
            OnChanged.Invoke(value);
        }
    }

}
