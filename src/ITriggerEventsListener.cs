using UnityEngine;

/// <summary>
/// Receives enter, stay and exit trigger notifications, each with the other collider involved.
/// </summary>
public interface ITriggerEventsListener
{
    void OnTriggerEnterSent(Collider collider);

    void OnTriggerStaySent(Collider collider);

    void OnTriggerExitSent(Collider collider);

    // The tutorial areas, found by tag; a listener that has none ignores them.
    void PlayerTriggeredPartyArea() { }
    void PlayerTriggeredPartyMissionArea() { }
    void PlayerTriggeredMissionArea() { }
    void PlayerTriggeredSwitchGameModeArea() { }
    void PlayerInPartyArea() { }
    void PlayerInPartyMissionArea() { }
    void PlayerInMissionArea() { }
}
