/*
 * Touch callbacks for dragging; begin and move receive a position, end takes none.
 */
using UnityEngine;

public interface IDraggable
{
    void OnTouchBegan(Vector3 touchPosition);
    void OnTouchMoved(Vector3 touchPosition);
    void OnTouchEnd();
}
