/*
 * Attaches to an object with empty Start and Update, adding no behaviour.
 */
using UnityEngine;

public class LaserObjBox : MonoBehaviour {
    void Start() {
    }

    void Update() {
    }
}
