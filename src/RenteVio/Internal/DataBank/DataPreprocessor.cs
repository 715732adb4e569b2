namespace RenteVio.Internal.DataBank
{
    public abstract class DataPreprocessor<T>
    {
        /// <summary>
        /// Gets the incoming value and returns the value to store instead.
        /// </summary>
        public abstract T OnValueChange(T newValue);

        /// <summary>
        /// Registers this preprocessor for the key of the data, so the writes to that key pass through it.
        /// </summary>
        public void LoadInto(ScriptableData<T> data) => Preprocessors<T>.AddPreprocessor(data.Key, this);
    }

    public abstract class DataInitialisation<T>
    {
        public abstract T GetInitialValue();
    }
}
