using UnityEngine;

/// <summary>
/// A scene component of which there is one: Instance is the first one found in the scene.
/// </summary>
public abstract class Singleton<T> : MonoBehaviour where T : Singleton<T>
{
    private static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                T[] found = FindObjectsOfType<T>();
                instance = found.Length > 0 ? found[0] : null;
            }
            return instance;
        }
    }
}
