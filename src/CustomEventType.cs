/// <summary>
/// Camp events reported to EventsManager.TriggerEvent.
/// </summary>
public enum CustomEventType
{
    PLAYER_CAMP_DAMAGE_ON_CLICK_ADD_DATA,
    PLAYER_REPAIR
}
