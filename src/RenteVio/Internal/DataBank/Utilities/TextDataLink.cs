/*
 * A text link for an untyped `ScriptableData` that pushes the formatted value when bound or
 * enabled and follows later changes through the base `OnDataChange` handler. It unsubscribes on
 * disable.
 */
using UnityEngine;

namespace RenteVio.Internal.DataBank.Utilities
{
    [AddComponentMenu("RenteVio/Databank/TextDataLink")]
    public class TextDataLink : TextLinkBase
    {
        [SerializeField] protected ScriptableData data =null;
        
        public virtual void Set(ScriptableData scriptableData)
        {
            var previous = data;
            data = null;
            // The previous asset is unsubscribed so its later changes no longer rewrite the text.
            if (previous != null) previous.Unsubscribe(OnDataChange);
            data = scriptableData;
            if (onDataChanged != null && data != null)
                onDataChanged.Invoke(format.Replace("$", data.Value?.ToString()));
            if (data != null) data.Subscribe(OnDataChange);
        }

        protected virtual void OnEnable()
        {
            if (data != null)
                data.Subscribe(OnDataChange);

            if (onDataChanged != null && data != null)
                onDataChanged.Invoke(format.Replace("$", data.Value?.ToString()));
        }

        protected virtual void OnDisable()
        {
            // No text is pushed on disable, so the last shown string stays in place.
            if (data != null)
                data.Unsubscribe(OnDataChange);
        }
    }

}
