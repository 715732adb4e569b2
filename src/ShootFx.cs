/*
 * A BaseFx tagged with a ShootFxType chosen in the Inspector.
 */
using UnityEngine;

public class ShootFx : BaseFx {

    [Header("Shoot Fx Options")]
    [SerializeField] private ShootFxType type;

    public ShootFxType Type => type;

}
