using System;

/// <summary>
/// One value of the saved game data, read and written through its owner, so a write lands in the
/// data that DataManager saves.
/// </summary>
public class DataValue<T>
{
    private readonly Func<T> getter;
    private readonly Action<T> setter;

    public DataValue(Func<T> getter, Action<T> setter)
    {
        this.getter = getter;
        this.setter = setter;
    }

    public T Value
    {
        get => getter();
        set => setter(value);
    }
}
