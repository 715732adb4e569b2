// Stand-in for UnityMainThreadDispatcher (PimDeWitte's script): the scene's dispatcher object, reached by
// Instance(); only what the game calls (Instance, and StopAllCoroutines from MonoBehaviour).
using UnityEngine;

public class UnityMainThreadDispatcher : MonoBehaviour
{
    private static UnityMainThreadDispatcher _instance = null;

    /// <summary>The dispatcher in the scene, or null when there is none.</summary>
    public static UnityMainThreadDispatcher Instance()
    {
        return _instance;
    }

    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
    }

    void OnDestroy()
    {
        if (_instance == this)
        {
            _instance = null;
        }
    }
}
