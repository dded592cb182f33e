using UnityEngine;

public class EffectMove : MonoBehaviour {

    public float Speed = 1;
    public Vector2 Velocity = Vector2.left;
	
	// Update is called once per frame
	void Update () 
    {
        // Velocity is in units per second, scaled by Speed; for example, (-1, 0) at Speed 1 moves
        // the object one unit left each second.
        this.transform.Translate(this.Velocity * this.Speed * Time.deltaTime);
	}
}
