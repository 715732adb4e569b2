using System;
using UnityEngine;

/// <summary>
/// Camera settings of the scene, as CommonOptions holds them.
/// </summary>
[Serializable]
public class CameraOptions
{
    /// <summary>
    /// Where the camera's ground target rests while the stage is played; the win and lose
    /// effects pan from here.
    /// </summary>
    public Vector3 DefaultCameraPosition;
}
