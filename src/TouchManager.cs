/*
 * Holds the state of a single touch or mouse press, with injected began, moved and end signals
 * alongside it. The start, screen, screen-delta and world positions are public to read but can
 * only be set inside this class. IsTouched reads the private isTouched flag.
 */
using TMPro;
using UnityEngine;

public class TouchManager {
#region Injections

[Inject]
public CoroutineExecutor CoroutineExecutor { get; set; }
[Inject]
public IGameModel GameModel { get; set; }
[Inject]
public OnTouchBeganSignal TouchBeganSignal { get; set; }
[Inject]
public OnTouchMovedSignal TouchMovedSignal { get; set; }
[Inject]
public OnTouchEndSignal TouchEndSignal { get; set; }

#endregion

#region Variables

public bool IsTouched => isTouched;
public Vector3 StartTouchPosition { get; private set; }
public Vector3 ScreenTouchPosition { get; private set; }
public Vector3 ScreenTouchDelta { get; private set; }
public Vector3 WorldTouchPosition { get; private set; }

private bool isTouched;
private Camera mainCamera;
/// <summary>
/// Kept private, so no other class can use this name.
/// </summary>
private const string DisableTouchesLayerTag = "DisableTouchesLayer";

#endregion

#region Injection Methods

[PostConstruct]
public void PostConstruct(){}

#endregion

#region Touch Methods

private void ProcessMouseAsTouch(){}

private void ProcessTouch(){}

private void ProcessMovement(TouchPhase phase, Vector3 touchPos){}

private void OnTouchBegan(){}

private void OnTouchMoved(){}

private void OnTouchEnd(){}

private void ResetTouch(){}

/// <summary>
/// Returns false for any position as written.
/// </summary>
private bool IsPointerOverLockingObject(Vector2 touchPos){ return false; }

#endregion
}
