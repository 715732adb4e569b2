using System;

/// <summary>
/// A kind of currency container: containers whose name starts with Key hold currency of Type.
/// </summary>
[Serializable]
public class CurrencyContainerElement
{
    public string Key;
    public CurrencyType Type;
}
