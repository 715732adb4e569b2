using UnityEngine;

namespace RenteVio.Internal.DataBank
{
    /// <summary>
    /// Default implementation of a generic <see cref="DataInitialisation{T}"/>.
    /// </summary>
    public abstract class SerialisedDataInitialisation<T> : DataInitialisation<T>
    {
        /// <summary>
        /// Serialised so the initial value is set in the inspector.
        /// </summary>
        [SerializeField]
        private T m_initialValue;

        /// <inheritdoc />
        public override T GetInitialValue() => m_initialValue;
    }
}
