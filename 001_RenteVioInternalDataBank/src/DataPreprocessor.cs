namespace RenteVio.Internal.DataBank
{
    public abstract class DataPreprocessor<T>
    {
        /// <summary>
        /// Gets the incoming value and returns the value to store instead.
        /// </summary>
        public abstract T OnValueChange(T newValue);
    }

    public abstract class DataInitialisation<T>
    {
        public abstract T GetInitialValue();
    }
}
