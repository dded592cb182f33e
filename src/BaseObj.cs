/*
 * A breakable scene object: the first OnHit while live runs OnBreak, then deactivates the object.
 */
using UnityEngine;

public class BaseObj : MonoBehaviour 
{
    public bool IsLive;

    public virtual void OnEnable()
    {
        this.IsLive = true;
    }

    public virtual void OnHit()
    {
        // The IsLive guard makes repeat hits do nothing; OnEnable sets it again when reactivated.
        if (this.IsLive)
        {
            this.IsLive = false;
            this.OnBreak();
            this.gameObject.SetActive(false);
        }
    }

    public virtual void OnBreak()
    {
        
    }
}
