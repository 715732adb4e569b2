/*
 * Serializable pair of min and max values of any type T; nothing here keeps them in order.
 */
using System;

[Serializable]
public class MinMax<T>
{
    public T min;
    public T max;
}
