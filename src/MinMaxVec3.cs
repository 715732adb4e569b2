/*
 * Serializable pair of Vector3 bounds, min and max, stored as public fields.
 */
using System;
using UnityEngine;

[Serializable]
public class MinMaxVec3
{
    public Vector3 min;
    public Vector3 max;
}
