/*
 * Serializable float range stored as two public fields, min and max.
 */
using System;

[Serializable]
public class MinMaxFloat
{
    public float min;
    public float max;
}
