/*
 * Publishes the last awakened instance statically; IsGameGoing can only be set inside this class.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public static GameManager Instance;
    public bool IsGameGoing { get; private set; }

    private void Awake()
    {
        Instance = this;
    }
}
