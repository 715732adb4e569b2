using UnityEngine;

/// <summary>
/// Receives enter, stay and exit trigger notifications, each with the other collider involved.
/// </summary>
public interface ITriggerEventsListener
{
    void OnTriggerEnterSent(Collider collider);

    void OnTriggerStaySent(Collider collider);

    void OnTriggerExitSent(Collider collider);
}
