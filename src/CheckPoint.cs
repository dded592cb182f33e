/*
 * Acts as a respawn marker: OnEnable resets it to its inactive look, and the first collider to
 * enter activates it once and passes its position to PlayerController.
 */
using UnityEngine;

public class CheckPoint : MonoBehaviour {
    public bool IsActive;

    public virtual void OnEnable() {
        IsActive = false;
        GetComponent<Animator>().Play("Normal");
        GetComponent<Collider2D>().enabled = true;
    }

    public virtual void OnTriggerEnter2D(Collider2D coll) {
        if (IsActive)
            return;

        IsActive = true;
        GetComponent<Animator>().enabled = true;
        GetComponent<Animator>().Play("Active");
        GetComponent<Collider2D>().enabled = false;

        PlayerController.Instance.SetCheckPointPosition(transform.position);
    }
}
