using UnityEngine;

/// <summary>
/// The shooter's aim control (stability and speed type from ShooterMoveControl) with the rocker
/// capsule whose drag TestBowParam tunes.
/// </summary>
public class shooterMovement : ShooterMoveControl {
    public Rigidbody rockerCapsule;
}
