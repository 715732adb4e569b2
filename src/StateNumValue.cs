using System;

/// <summary>
/// A value for the stages numbered below Key. In a list sorted by Key, a stage takes the Value of
/// the first entry whose Key is above the stage's number.
/// </summary>
[Serializable]
public class StateNumValue
{
    public int Key;
    public float Value;
}
