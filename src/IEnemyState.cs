/*
 * Extends IState with what an enemy-held state exposes: scene objects, win visuals, camp
 * placement, faction and rewards, plus win and lose callbacks.
 */
using System.Collections.Generic;
using UnityEngine;

public interface IEnemyState : IState
{
    Renderer BorderRenderer { get; }
    List<GameObject> WaveObjects { get; }
    Transform StatePlane { get; }
    Transform StateTransform { get; }
    Transform StateProps { get; }
    Vector3 StatePosition { get; }
    StateFlag Flag { get; }
    Transform AttackingEnemies { get; }
    GameObject WinVirtualCamera { get; }
    /// <summary>
    /// CampSplinePosition is the only settable member, a double placing the camp along a spline.
    /// </summary>
    double CampSplinePosition { get; set; }
    int WinRewardAmount { get; }
    bool ResetProgressOnWin { get; }
    bool ChangeCampPosition { get; }
    Transform CampParent { get; }
    Animator CampSpringAnimator { get; }
    List<GameObject> ColorChangables { get; }
    int FactionIndex { get; }
    GameObject LevelPrefab { get; }

    /// <summary>
    /// Reward as long, kept separate from the int WinRewardAmount property.
    /// </summary>
    long GetRewardAmount();
    StateConfiguration GetSelectedStateConfiguration();

    /// <summary>
    /// Each of these three methods takes a duration for its material, show or hide transition.
    /// </summary>
    void ChangeToWinFloorMaterial(float changingTime);
    void ShowWinObjects(float showingTime);
    void HideEnemyObjects(float hidingTime);

    void OnStateWin();
    void OnStateLose();
}
