/*
 * Scene component that relays each invocation of a string event asset to OnInvoked; the
 * null-conditional call skips the relay when that field is null.
 */
using RenteVio.Internal.DataBank.BasicTypes;
using RenteVio.Internal.Utilities;
using UnityEngine;

namespace RenteVio.Internal.DataBank.BasicTypes
{
    [AddComponentMenu(Constants.ToolPath + "/EventListener/StringScriptableEventListener")]
    public class StringScriptableEventListener : ScriptableEventListenerBase<string, StringScriptableEvent>
    {
        public StringUnityEvent OnInvoked;
        protected override void OnRaiseEvents(string value)
        {
            OnInvoked?.Invoke(value);
        }
    }
}
