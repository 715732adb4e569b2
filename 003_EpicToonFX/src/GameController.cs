using UnityEngine;

/// <summary>
/// The scene's game controller: switches the hero's locomotion on while the player touches the
/// screen and off when the touch ends.
/// </summary>
public class GameController : MonoBehaviour
{
    public static GameController Instance;

    [SerializeField, Header("References")]
    private PlayerCharacterView player;

    public bool IsLocomotionEnabled { get; private set; }

    private void Awake()
    {
        Instance = this;
    }

    public void ToggleLocomotion(bool isEnabled)
    {
        IsLocomotionEnabled = isEnabled;

        // A dead hero stays still until it respawns.
        if (isEnabled && !player.IsDead)
            player.StartMoving();
        else
            player.StopMoving();
    }
}
