/*
 * Serializable record of a checkpoint's type and its position in the level.
 */
using UnityEngine;

[System.Serializable]
public class CheckPointObjData
{
    public CheckPointType Type;
    public Vector3 Position;
}
