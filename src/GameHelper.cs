/*
 * Static helpers: a UI hit test at a screen point, a coroutine that toggles an object after a
 * delay, and a random point within per-axis bounds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using Random = UnityEngine.Random;

public static class GameHelper
{
    /// <summary>
    /// Looked up once when the class is first used; a missing layer gives -1.
    /// </summary>
    private static int UIAllowMovementLayer = LayerMask.NameToLayer("UIAllowMovement");

    public static bool IsPointerOverUIObject(Vector2 touchPos)
    {
        var eventDataCurrentPosition = new PointerEventData(EventSystem.current);
        eventDataCurrentPosition.position = touchPos;
        var raycastResults = new List<RaycastResult>();
        EventSystem.current.RaycastAll(eventDataCurrentPosition, raycastResults);

        // Any hit outside the UIAllowMovement layer returns false; true only when there is at
        // least one hit and every hit is on that layer. No hits gives false.
        for (int i = 0; i < raycastResults.Count; i++)
        {
            if (raycastResults[i].gameObject.layer != UIAllowMovementLayer) return false;
        }

        return raycastResults.Count > 0;
    }

    public static IEnumerator SetActiveAfterTime(float time, GameObject gameObj, bool isActive)
    {
        // Must be started with StartCoroutine; WaitForSeconds waits in scaled time.
        yield return new WaitForSeconds(time);
        gameObj.SetActive(isActive);
    }

    public static Vector3 GetRandomVector3(MinMaxVec3 minMaxVec3)
    {
        // Each axis is drawn independently, inclusive of both bounds; min (0,0,0) and max (1,2,0)
        // always give z = 0.
        return new Vector3(Random.Range(minMaxVec3.min.x, minMaxVec3.max.x),
            Random.Range(minMaxVec3.min.y, minMaxVec3.max.y),
            Random.Range(minMaxVec3.min.z, minMaxVec3.max.z));
    }
}
