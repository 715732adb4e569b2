/*
 * A component that splits a boolean data change into branch events and a general event.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using RenteVio.Internal.DataBank.Preprocessors;

namespace RenteVio.Internal.DataBank.BasicTypes
{
    [AddComponentMenu("RenteVio/Databank/DataListener/BoolScriptableDataListener")]
    public class BoolScriptableDataListener : ScriptableDataListener<bool, BoolScriptableData>
    {
        public BoolUnityEvent OnChanged;
        public UnityEvent OnTrue;
        public UnityEvent OnFalse;
        protected override void OnRaiseEvents(bool value)
        {
            // Exactly one of `OnTrue` or `OnFalse` fires first, and `OnChanged` always follows
            // with the same value.
            if (value)
                OnTrue.Invoke();
            else
                OnFalse.Invoke();
            OnChanged.Invoke(value);
        }
    }
}
