/*
 * Holds twelve fixed string keys, one per body segment: the body, the head, the upper and lower
 * part of each arm, and the upper leg, lower leg and foot on each side.
 */
using UnityEngine;

public class GlobalParam
{
    public const string BODY = "Body";
    public const string HEAD = "Head";
    public const string ARM_LEFT_UP = "ArmLU";
    public const string ARM_LEFT_LOW = "ArmLL";
    public const string ARM_RIGHT_UP = "ArmRU";
    public const string ARM_RIGHT_LOW = "ArmRL";
    public const string LEG_LEFT_UP = "LegLU";
    public const string LEG_LEFT_LOW = "LegLL";
    public const string FOOT_LEFT = "FootL";
    public const string LEG_RIGHT_UP = "LegRU";
    public const string LEG_RIGHT_LOW = "LegRL";
    public const string FOOT_RIGHT = "FootR";
}
