/*
 * Base component with empty virtual enable and hit hooks for subclasses to override.
 */
using UnityEngine;

public class BaseHit : MonoBehaviour
{
    public virtual void OnEnable() { }
    public virtual void OnHit(float dam)
    {

    }
}
