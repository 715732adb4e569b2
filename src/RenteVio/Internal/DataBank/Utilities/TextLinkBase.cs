using UnityEngine;
using UnityEngine.UI;

namespace RenteVio.Internal.DataBank.Utilities
{
    /// <summary>
    /// Shared text and event for text links. "$" in format is the value slot: format "HP: $" with
    /// 12 gives "HP: 12".
    /// </summary>
    public abstract class TextLinkBase : MonoBehaviour
    {
        public string format;
        public StringUnityEvent onDataChanged;

        /// <summary>
        /// Every "$" is replaced; a null value leaves the slot empty.
        /// </summary>
        protected virtual void OnDataChange(object value)
        {
            onDataChanged.Invoke(format.Replace("$", value?.ToString()));
        }
    }
}
