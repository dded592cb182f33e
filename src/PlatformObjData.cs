/*
 * Serializable platform record of type, position, scale, a path of points and a HasPath flag.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class PlatformObjData
{
    public PlatformType Type;
    public Vector3 Position;
    public List<Vector3> Path;
    public Vector3 Scale;
    public bool HasPath;
}
