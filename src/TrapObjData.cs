/*
 * Serializable trap record of rotation, position, box size and offset, and child positions, which
 * start as an empty list.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class TrapObjData
{
    public Vector3 Rotation;
    public Vector3 Position;
    public Vector3 BoxSize;
    public Vector3 BoxOffset;
    public List<Vector3> ChildsPosition = new List<Vector3>();
}
