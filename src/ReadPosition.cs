/*
 * Copies the transform's local and world positions into public, Inspector-visible fields every
 * frame.
 */
using UnityEngine;

public class ReadPosition : MonoBehaviour {
    public Vector3 LocalPosition;
    public Vector3 WorldPosition;
    public void Update() { 
        LocalPosition = transform.localPosition;
        WorldPosition = transform.position;
    }
}
