/*
 * Serializable record of a decoration's type and where it is placed.
 */
using UnityEngine;

[System.Serializable]
public class DecoObjData
{
    public DecoType Type;
    public Vector3 Position;
}
