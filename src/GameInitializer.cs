using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The scene's game settings object. Tags lists the scene's special tags; the first one marks
/// objects that belong to the player's own stage.
/// </summary>
public class GameInitializer : MonoBehaviour
{
    public static GameInitializer Instance { get; private set; }

    [SerializeField, Header("Options")]
    private List<string> tags = new List<string>();

    public List<string> Tags => tags;

    private void Awake()
    {
        Instance = this;
    }
}
