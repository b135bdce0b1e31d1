#region Common Enumerators


/// <summary>
/// Gizmo shape type
/// </summary>
public enum GizmoShape { Cube, Sphere }


/// <summary>
/// BothArms and BothLegs are members of their own, not combinations, since the enum has no Flags
/// attribute.
/// </summary>
public enum HitboxFrom
{
    LeftArm, RightArm, BothArms, LeftLeg, RightLeg, BothLegs
}

public enum InputName
{
    A, B, X, Y, RB, LB, RT, LT, LeftStickClick, RightStickClick, Start, Back
}

public enum TPCameraMode
{
    FreeDirectional, FixedAngle, FixedPoint
}

/// <summary>
/// Values start at 1, so the default ControlMode, which is 0, is not a named member.
/// </summary>
public enum ControlMode
{
    simple = 1,
    touch = 2,
}

public enum AnimationType
{
    Humanoid,
    Generic
}

public enum WayMove
{
    Center = 1,
    Right = 2,
    Left = 3
}
public enum PlayerCarStatus
{
    Idle, OpenDoor, inCar, RollDoor, Sit, OutCar, CloseDoor
}
public enum PlayerBikeStatus
{
    Idle, GettingOn, Sit, GettingOff
}
public enum TrafficMode
{
    Go = 1,
    Wait = 2,
    Stop = 3
}
#endregion
