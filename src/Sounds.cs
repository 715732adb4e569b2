/// <summary>
/// Sound effects by name; MainLoader plays them.
/// </summary>
public enum Sounds
{
    sfx_portal_spawn_monster,
    sfx_enemy_destroy
}
