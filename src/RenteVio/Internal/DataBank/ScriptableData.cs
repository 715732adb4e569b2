using System;
using System.Collections.Generic;
using UnityEngine;

namespace RenteVio.Internal.DataBank
{
    /// <summary>
    /// A named serialised object.
    /// </summary>
    public abstract class ReferenceBase : ScriptableObject,
        IKeyDisplayName
    {
        #region IKeyDisplayName

        /// <summary>
        /// The key string
        /// </summary>
        public virtual string KeyName => UseNameAsKey ? name : GetHashCode().ToString();
        
        #endregion
        
        #region IKey

        /// <summary>
        /// The scriptable name if <see cref="UseNameAsKey"/> is set, otherwise generated using hashcode.
        /// </summary>
        public object Key => UseNameAsKey ? name : GetHashCode();

        #endregion
        
        /// <summary>
        /// Will use the Scriptable name instead of the scriptable as a key in the DataBank System.
        /// </summary>
        [SerializeField, Tooltip("Will use the Scriptable name instead of the scriptable as a key in the DataBank System.")]
        private bool UseNameAsKey = false;
    }

    /// <summary>
    /// Backing values for the <see cref="DataBank"/>
    /// </summary>
    public abstract class ScriptableData<T> : ScriptableData, IData<T>
    {
        /// <summary>
        /// Optional policies that can be applied to the data.
        /// </summary>
        public virtual List<DataPreprocessor<T>> Preprocessors => preprocessors;
        /// <summary>
        /// Readonly and created empty, so preprocessors come only from an override of
        /// Preprocessors.
        /// </summary>
        private readonly List<DataPreprocessor<T>> preprocessors = new List<DataPreprocessor<T>>();

        /// <summary>
        /// Used to set up the initial value of this data if other means (e.g. external json data) have not provided an initial value.
        /// </summary>
        public virtual DataInitialisation<T> Initialisation => initialisation;
        /// <summary>
        /// Never assigned here, so Load seeds nothing unless a subclass overrides Initialisation.
        /// </summary>
        private readonly DataInitialisation<T> initialisation;
        
        #region IData

        /// <summary>
        /// The value stored by the DataBank
        /// </summary>
        public T Value
        {
            get
            {
                // A missing key yields default(T) rather than an exception.
                TryGetValue(out T current);
                return current;
            }
            // Writes through the typed provider, so readers must ask for the same T to see the
            // value.
            set => DataProvider<T>.SetValue(Key, value);
        }
        
        /// <summary>
        /// An event invoked when this accessor's value changes
        /// </summary>
        public event Action<T> OnValueChange
        {
            add => DataProvider<T>.RegisterOnValueChange(Key, value);
            remove => DataProvider<T>.UnregisterOnValueChange(Key, value);
        }

        #endregion

        public bool TryGetValue(out T value) => DataProvider<T>.TryGetValue(Key, out value);

        /// <summary>
        /// Runs the value through the preprocessors of the key, stores it and tells the change subscribers.
        /// </summary>
        public void Set(T value) => DataBank.SetValue(Key, value);

        /// <summary>
        /// The stored value, or default when the key holds none.
        /// </summary>
        protected T InternalGet() => Value;

        /// <summary>
        /// A value written here is held until <see cref="OnChangedMethod"/> passes it to <see cref="Set"/>;
        /// until then reads give it back, and afterwards they give the stored value.
        /// </summary>
        protected T _value
        {
            get => hasPendingValue ? pendingValue : InternalGet();
            set
            {
                pendingValue = value;
                hasPendingValue = true;
            }
        }
        private T pendingValue;
        private bool hasPendingValue;

        /// <summary>
        /// Passes the value written to <see cref="_value"/> on through <see cref="Set"/>.
        /// </summary>
        protected void OnChangedMethod()
        {
            T value = _value;
            hasPendingValue = false;
            Set(value);
        }

        /// <summary>
        /// Adds a change subscriber for the key of this asset.
        /// </summary>
        public void Subscribe(Action<T> action) => OnValueChange += action;

        /// <summary>
        /// Removes a change subscriber added by <see cref="Subscribe(Action{T})"/>.
        /// </summary>
        public void Unsubscribe(Action<T> action) => OnValueChange -= action;

        #region MonoBehaviour

        /// <summary>
        /// Initialisation
        /// </summary>
        protected virtual void OnEnable()
        {
            // Runs on each enable; Unity enables assets on load, so the typed change event is
            // mirrored to raw object listeners.
            OnValueChange += Internal_RawEventCallback;
        }
        
        #endregion
        
        /// <inheritdoc/>
        public override void Load()
        {
            // Seeds only when no value is stored, so a value already set by other means is kept.
            if (Initialisation != null && !TryGetValue(out T _))
            {
                DataProvider<T>.SetValue(Key, Initialisation.GetInitialValue());
            }
        }

        /// <inheritdoc />
        public override void LoadPreprocessors() => Preprocessors?.ForEach(x => x.LoadInto(this));

        /// <summary>
        /// Link from the typed event to the raw object one
        /// </summary>
        private void Internal_RawEventCallback(T value) => EventProvider<object>.Invoke(Key, value);

        /// <summary>
        /// Loses the type of the value and produces just an object.
        /// </summary>
        public override object RawValue => Value;

        /// <summary>
        /// The type of value being stored.
        /// </summary>
        public override Type GetValueType => typeof(T);
    }

    /// <summary>
    /// Non-generic base so inspectors and tooling can handle data of any value type.
    /// </summary>
    public abstract class ScriptableData : ReferenceBase
    {
        /// <summary>
        /// This is the inspector-visible, semantically unstructured data that belongs to this data.
        /// </summary>
        [TextArea]
        public string Description;
        /// <summary>
        /// If set to false, the property drawer will be greyed out and not editable.
        /// </summary>
        [Tooltip("If set to false, the property drawer will be greyed out and not editable.")]
        public bool AllowChangesInDrawer;

        /// <summary>
        /// Used to initialise data in the databank.
        /// </summary>
        public abstract void Load();

        /// <summary>
        /// Used to initialise preprocessors.
        /// </summary>
        public abstract void LoadPreprocessors();

        /// <summary>
        /// The raw data-stored object in this scriptable
        /// </summary>
        public abstract object RawValue { get; }

        /// <summary>
        /// The type of value being stored.
        /// </summary>
        public abstract Type GetValueType { get; }

        /// <summary>
        /// The stored value as an object; see <see cref="RawValue"/>.
        /// </summary>
        public object Value => RawValue;

        /// <summary>
        /// The type of value being stored; see <see cref="GetValueType"/>.
        /// </summary>
        public Type DataType => GetValueType;

        /// <summary>
        /// Adds a subscriber to <see cref="OnRawValueChange"/>.
        /// </summary>
        public void Subscribe(Action<object> action) => OnRawValueChange += action;

        /// <summary>
        /// Removes a subscriber from <see cref="OnRawValueChange"/>.
        /// </summary>
        public void Unsubscribe(Action<object> action) => OnRawValueChange -= action;

        /// <inheritdoc />
        public override string ToString() => RawValue?.ToString() ?? string.Empty;

        /// <summary>
        /// Equivalent to the <see cref="EventProvider{T}.Invoke(object, T)"/> with <see cref="RawValue"/>.
        /// Can be used to listen to changes in the underlying value.
        /// </summary>
        public event Action<object> OnRawValueChange
        {
            // The raw channel that the typed change event is mirrored to (Internal_RawEventCallback).
            add => EventProvider<object>.RegisterEvent(Key, value);
            remove => EventProvider<object>.UnregisterEvent(Key, value);
        }
    }
}
