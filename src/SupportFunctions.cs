using UnityEngine;

/// <summary>
/// Small vector helpers.
/// </summary>
public static class SupportFunctions
{
    /// <summary>
    /// The vector flattened onto the ground plane (its y set to 0).
    /// </summary>
    public static Vector3 GetVectorXZ(Vector3 vector)
    {
        return new Vector3(vector.x, 0f, vector.z);
    }
}
