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

    /// <summary>
    /// While locomotion is on, the hero heads the way the touch last moved on the screen (up is
    /// forward).
    /// </summary>
    private void Update()
    {
        if (IsLocomotionEnabled && !player.IsDead)
            player.UpdateMovingDirection(new Vector3(Movement.Instance.ScreenTouchDelta.x, 0f, Movement.Instance.ScreenTouchDelta.y).normalized);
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
