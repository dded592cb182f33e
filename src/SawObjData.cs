/*
 * Serializable saw record of position, scale, an optional path of points, movement speed and
 * rotation speed.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class SawObjData
{
    public bool HasPath;
    public Vector3 Position;
    public Vector3 Scale;
    public List<Vector3> Path;
    public float Speed;
    public float RotateSpeed;
}
