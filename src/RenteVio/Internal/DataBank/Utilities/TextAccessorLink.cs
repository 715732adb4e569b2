/*
 * A text link that binds a typed accessor to a formatted string event. It replaces each `$` in
 * `format` with the accessor's value and pushes the result when bound and on enable. After
 * binding, value changes arrive through `OnDataChange` from the base class.
 */
using RenteVio.Internal.DataBank;
using UnityEngine;

namespace RenteVio.Internal.DataBank.Utilities
{
    public class TextAccessorLink<TAccessor, TValue> : TextLinkBase where TAccessor : DataAccessor, IData<TValue>
    {
        public TAccessor data;
        public virtual void Set(TAccessor accessor)
        {
            // The old accessor is unsubscribed before the new one is stored, so at most one
            // accessor drives the text.
            var previous = data;
            data = null;
            if (previous != null) previous.Unsubscribe(OnDataChange);
            data = accessor;
            if (onDataChanged != null && data != null)
                onDataChanged.Invoke(format.Replace("$", data.Value.ToString()));
            // The initial push happens before subscribing, so the first text comes from this call
            // and not from a change notification.
            if (data != null) data.Subscribe(OnDataChange);
        }

        protected virtual void OnValueChanged(TValue value)
        {
            // Unlike the other paths, this does not check `onDataChanged` for null.
            onDataChanged.Invoke(format.Replace("$", value.ToString()));
        }

        protected virtual void OnEnable()
        {
            if (data != null)
                data.Subscribe(OnDataChange);
            
            if (onDataChanged != null && data != null)
                onDataChanged.Invoke(format.Replace("$", data.Value.ToString()));
        }

        protected virtual void OnDisable()
        {
            if (data != null)
                data.Unsubscribe(OnDataChange);
            
            // Disabling also pushes the current text once, after the subscription is removed.
            if (onDataChanged != null && data != null)
                onDataChanged.Invoke(format.Replace("$", data.Value.ToString()));
        }
    }
}
