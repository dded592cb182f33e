/*
 * Serializable record of where a barrel is placed and how it is scaled.
 */
using UnityEngine;

[System.Serializable]
public class BarrelObjData
{
    public Vector3 Position;
    public Vector3 Scale;
}
