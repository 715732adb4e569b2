using UnityEngine;

/// <summary>
/// Turns trigger contacts into tutorial listener calls, chosen by the other collider's tag; with no
/// listener set, contacts are ignored.
/// </summary>
public class TriggerEventsSender : MonoBehaviour
{
    private ITriggerEventsListener listener;

    /// <summary>
    /// Only one listener is kept; a later call replaces the earlier one, and passing null silences
    /// all callbacks.
    /// </summary>
    public void SetListener(ITriggerEventsListener eventsListener)
    {
        listener = eventsListener;
    }

    /// <summary>
    /// Tags are checked one by one rather than with else-if, but a collider carries a single tag,
    /// so at most one callback fires per contact.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        // Party area
        if (other.tag == TAGS.TUTORIAL_PARTY_AREA)
        {
            // Call listener
            if (listener != null)
            {
                listener.PlayerTriggeredPartyArea();
            }
        }

        // Party mission area
        if (other.tag == TAGS.TUTORIAL_PARTY_MISSION_AREA)
        {
            // Call listener
            if (listener != null)
            {
                listener.PlayerTriggeredPartyMissionArea();
            }
        }

        // Mission area
        if (other.tag == TAGS.TUTORIAL_MISSION_AREA)
        {
            // Call listener
            if (listener != null)
            {
                listener.PlayerTriggeredMissionArea();
            }
        }

        // Switch mission area
        if (other.tag == TAGS.TUTORIAL_SWITCH_GAME_MODE_AREA)
        {
            // Call listener
            if (listener != null)
            {
                listener.PlayerTriggeredSwitchGameModeArea();
            }
        }
    }

    /// <summary>
    /// Unity calls this on every physics step while the colliders overlap, so these listener calls
    /// repeat for as long as the player stays inside.
    /// </summary>
    void OnTriggerStay(Collider other)
    {
        // Party area
        if (other.tag == TAGS.TUTORIAL_PARTY_AREA)
        {
            // Call listener
            if (listener != null)
            {
                listener.PlayerInPartyArea();
            }
        }

        // Party mission area
        if (other.tag == TAGS.TUTORIAL_PARTY_MISSION_AREA)
        {
            // Call listener
            if (listener != null)
            {
                listener.PlayerInPartyMissionArea();
            }
        }

        // Mission area
        if (other.tag == TAGS.TUTORIAL_MISSION_AREA)
        {
            // Call listener
            if (listener != null)
            {
                listener.PlayerInMissionArea();
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
    }

}
