/*
 * Serializable laser record holding angle values, rotation speed, timing durations and position.
 */
using UnityEngine;

[System.Serializable]
public class LaserObjData
{
    public Vector3 Angle;
    public float MaxAngle;
    public float AngleSpeed;
    public float Delay;
    public float IdleDuration;
    public float AttackDuration;
    public Vector3 Position;
}
