/*
 * Serializable pair of materials, one used for a win and one for a loss.
 */
using System;
using UnityEngine;

[Serializable]
public class WinLoseMaterialInfo
{
    public Material WinMaterial;
    public Material LoseMaterial;
}
