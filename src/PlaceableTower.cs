using UnityEngine;

/// <summary>
/// The player's tower that the camp is placed on; its animators play the damage and destroy
/// states and the spring of the camp when it is swapped.
/// </summary>
public class PlaceableTower : MonoBehaviour
{
    public Animator DamageAnimator;
    public Animator CampSpringAnimator;
}
