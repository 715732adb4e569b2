using System.Collections.Generic;
using Dreamteck.Splines;
using UnityEngine;

/// <summary>
/// Turns trigger contacts into listener calls: enter, stay and exit of each collider, and the
/// tutorial calls chosen by the other collider's tag; with no listener set, contacts are ignored.
/// </summary>
public class TriggerEventsSender : MonoBehaviour
{
    private ITriggerEventsListener listener;
    // The colliders inside the trigger that the listener still follows.
    private readonly List<Collider> followedColliders = new List<Collider>();

    public ITriggerEventsListener Listener { get => listener; set => SetListener(value); }

    /// <summary>
    /// Only one listener is kept; a later call replaces the earlier one, and passing null silences
    /// all callbacks.
    /// </summary>
    public void SetListener(ITriggerEventsListener eventsListener)
    {
        listener = eventsListener;
    }

    public void Init(ITriggerEventsListener eventsListener) => SetListener(eventsListener);

    public void SetCallback(ITriggerEventsListener eventsListener) => SetListener(eventsListener);

    public void AddListener(ITriggerEventsListener eventsListener) => SetListener(eventsListener);

    /// <summary>
    /// The listener has let this collider go: it gets no more stay or exit reports of it until it
    /// enters again.
    /// </summary>
    public void RemoveFromCollider(Collider collider) => followedColliders.Remove(collider);

    /// <summary>
    /// Turns off this object's trigger colliders, so no contact is reported any more.
    /// </summary>
    public void DisableTrigger()
    {
        foreach (var triggerCollider in GetComponents<Collider>())
            triggerCollider.enabled = false;

        followedColliders.Clear();
    }

    /// <summary>
    /// A sender that rides a spline is put back at the saved place on it (0 to 1 of its length).
    /// </summary>
    public void SetSavedSplinePosition(double splinePosition)
    {
        if (!TryGetComponent(out SplineFollower splineFollower))
            return;

        splineFollower.result.percent = splinePosition;
        if (splineFollower.spline != null)
            transform.position = splineFollower.spline.EvaluatePosition(splinePosition);
    }

    /// <summary>
    /// Tags are checked one by one rather than with else-if, but a collider carries a single tag,
    /// so at most one callback fires per contact.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        followedColliders.Add(other);
        listener?.OnTriggerEnterSent(other);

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
        if (followedColliders.Contains(other))
            listener?.OnTriggerStaySent(other);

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
        if (followedColliders.Remove(other))
            listener?.OnTriggerExitSent(other);
    }

}
