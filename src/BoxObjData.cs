/*
 * Serializable record of where a box is placed and how it is scaled.
 */
using UnityEngine;

[System.Serializable]
public class BoxObjData
{
    public Vector3 Position;
    public Vector3 Scale;
}
