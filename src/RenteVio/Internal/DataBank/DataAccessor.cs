using System;
using UnityEngine;
using Object = System.Object;

namespace RenteVio.Internal.DataBank
{
    /// <summary>
    /// A base accessor for <see cref="IData{T}"/> via a <see cref="IKey"/>.
    /// </summary>
    [Serializable]
    public class DataAccessor:
            IKeyDisplayName
        {
            #region IKeyDisplayName

            /// <summary>
            /// The key string
            /// </summary>
            public string KeyName => dataKey;
            
            #endregion
   
            #region IKey

            /// <summary>
            /// The internal reference key
            /// </summary>
            public object Key => dataKey;

            #endregion

            /// <summary>
            /// Adds a subscriber to the raw changes of the key, which the data asset of that key mirrors
            /// (<see cref="ScriptableData.OnRawValueChange"/>).
            /// </summary>
            public void Subscribe(Action<object> action) => EventProvider<object>.RegisterEvent(Key, action);

            /// <summary>
            /// Removes a subscriber added by <see cref="Subscribe"/>.
            /// </summary>
            public void Unsubscribe(Action<object> action) => EventProvider<object>.UnregisterEvent(Key, action);
            
            #region Private fields

            /// <summary>
            /// Serialised key of the referenced asset (<see cref="ReferenceBase.Key"/>)
            /// </summary>
            [SerializeField]
            protected string dataKey;

            #endregion
        }
    
    /// <summary>
    /// A string accessor for <see cref="IData{T}"/> via a key.
    /// </summary>
    [Serializable]
    public class DataAccessor<T>:
            DataAccessor,
            IData<T>
    {
        #region IData

        /// <summary>
        /// The value stored by the DataBank
        /// </summary>
        public T Value
        {
            // Reading fails loudly when the key holds no value of type T; use TryGetValue to probe
            // instead of catching.
            get
            {
                if(DataBank.TryGetValue(Key, out T value))
                {
                    return value;
                }
                else
                {
                    // Key is the serialised string, so the exception always receives the key text.
                    throw new MissingDataException<T>(Key as String);
                }
            }

            // The write goes straight to the shared store, so every accessor and asset with the
            // same key and type sees it.
            set => DataBank.SetValue(Key, value);
        }
        
        /// <summary>
        /// An event invoked when this accessor's value changes
        /// </summary>
        public event Action<T> OnValueChange
        {
            // Subscriptions live in the store under the key, not on this instance, so copies of
            // the accessor share them.
            add => DataBank.RegisterOnValueChange(Key, value);
            remove => DataBank.UnregisterOnValueChange(Key, value);
        }

        #endregion

        /// <summary>
        /// Non-throwing read that reports whether the key currently holds a value of type T.
        /// </summary>
        public bool TryGetValue(out T value) => DataBank.TryGetValue(Key, out value);

        /// <inheritdoc />
        public override string ToString() => Value.ToString();

        /// <summary>
        /// Retrieves the value stored using the key attached to this accessor
        /// </summary>
        /// <param name="dataAccessor">The accessor whose value will be retrieved</param>
        public static implicit operator T (DataAccessor<T> dataAccessor) => dataAccessor.Value;
    }
}
