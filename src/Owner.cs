/// <summary>
/// Who sent an enemy: the player's side or the bot's side.
/// </summary>
public enum Owner
{
    PLAYER,
    BOT
}
