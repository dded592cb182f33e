/*
 * Raises onTriggerEnter for 2D trigger entries whose layer bit is set in triggerLayer; colliders
 * on other layers are ignored.
 */
using UnityEngine;

public class ColliderTriggerEnter : MonoBehaviour
{
    [SerializeField]
    private LayerMask triggerLayer;

    public delegate void OnTriggerEventHandler(Collider2D collider2D);

    public event OnTriggerEventHandler onTriggerEnter;

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (((triggerLayer.value & (1 << collision.gameObject.layer))) != 0 && onTriggerEnter != null)
        {
            onTriggerEnter.Invoke(collision);
        }
    }
}
