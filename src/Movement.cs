using UnityEngine;
using Object = UnityEngine.Object;

public class Movement : MonoBehaviour
{
    public static Movement Instance;

    public bool IsTouched => isTouched;
    public Vector3 StartTouchPosition { get; private set; }
    public Vector3 ScreenTouchPosition { get; private set; }
    public Vector3 ScreenTouchDelta { get; private set; }
         
    private Vector3 targetMove;
    private Vector3 moveDirection;
    private Vector3 forward;
    private bool isTouched; // Is touched by LeftMouse or any Finger    
    
    private void Awake()
    { Instance = this; }
    
    private void Start()
    {
        targetMove = new Vector3();
        moveDirection = new Vector3();
    }
    
    private void Update()
    {
        if (Input.GetMouseButton(0) || Input.GetMouseButtonUp(0) || Input.touchCount > 0)
        {
        #if UNITY_EDITOR || UNITY_EDITOR_64
            ProcessMouseAsTouch();
        #else
            ProcessTouch();
        #endif

            if (isTouched)
            {
                Input.ResetInputAxes();
            }
        }
    }

    private void FixedUpdate()
    { ProcessMovement(TouchPhase.Stationary, ScreenTouchPosition); }

#region Process Input Types

    private void ProcessMouseAsTouch()
    {
        var phase = TouchPhase.Stationary;
        
        if (Input.GetMouseButtonDown(0))
        { 
            phase = TouchPhase.Began;
            GameController.Instance.ToggleLocomotion(true);
            isTouched = true;
        }
        
        else if (Input.GetMouseButtonUp(0))
        { 
            phase = TouchPhase.Ended;
            GameController.Instance.ToggleLocomotion(false);
            isTouched = false;    
        }
        else
        { 
            phase = TouchPhase.Moved;
        }

        var touchPos = Input.mousePosition;
        
        ProcessMovement(phase, touchPos);
    }
    
    private void ProcessTouch()
    {
        var phase = TouchPhase.Stationary;
     
        var touch = Input.GetTouch(0);
        
        if (touch.phase == TouchPhase.Began)
        {
            phase = TouchPhase.Began;
            GameController.Instance.ToggleLocomotion(true);
            isTouched = true;
        }
        else if (touch.phase == TouchPhase.Canceled || touch.phase == TouchPhase.Ended)
        {
            phase = TouchPhase.Ended;
            GameController.Instance.ToggleLocomotion(false);
            isTouched = false;   
        }
        else
        {
            phase = TouchPhase.Moved;
        }
        
        var touchPos = touch.position;
        
        ProcessMovement(phase, touchPos);
    }

#endregion

#region Shared Behaviour
    
    private void ProcessMovement(TouchPhase phase, Vector3 touchPos)
    {
        if (phase == TouchPhase.Began)
        {
            StartTouchPosition = touchPos;
            ProcessTouchMovedCallback();
        }
        
        if (phase == TouchPhase.Moved)
        {
            StartTouchPosition = ScreenTouchPosition;
            ProcessTouchMovedCallback();
        }
        
        if (phase == TouchPhase.Ended)
        {
            StartTouchPosition = ScreenTouchPosition;
        }
        
        ScreenTouchPosition = touchPos;

        ScreenTouchDelta = ScreenTouchPosition - StartTouchPosition;
    }

    private void ProcessTouchMovedCallback()
    {
        ScreenTouchDelta = StartTouchPosition - ScreenTouchPosition;
    }
    
#endregion
}
