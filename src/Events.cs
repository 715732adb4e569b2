/// <summary>
/// Event identifiers covering touch phases, icicle and obstacle triggers, and game start.
/// </summary>
public enum Events
{
    OnTouchBegan,
    OnTouchMoved,
    OnTouchEnd,
    OnIcicleTrigger,
    OnObstacleTouch,
    OnStartGame
}
