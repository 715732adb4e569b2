using System;

namespace RenteVio.Internal.DataBank
{
    /// <summary>
    /// Thrown when a key is read as T but holds no value of type T.
    /// </summary>
    public class MissingDataException<T> : Exception
    {
        public MissingDataException(string key)
            : base($"The data bank holds no {typeof(T).Name} value under the key \"{key}\".")
        {
        }
    }
}
