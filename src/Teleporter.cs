/*
 * Raises onTriggerEnter only after a collider on a trigger layer has stayed inside for
 * waitTeleport, half a second; leaving earlier stops the pending coroutine and clears the Active
 * animator flag. When interactable is false, both entry and exit are ignored.
 */
using System.Collections;
using UnityEngine;

public class Teleporter : MonoBehaviour
{
    private static readonly int activeHash = Animator.StringToHash("Active");

    /// <summary>
    /// One shared instance, also yielded by AdventureModeController for its teleport effects.
    /// </summary>
    public static readonly WaitForSeconds waitTeleport = new WaitForSeconds(0.5f);

    [SerializeField]
    private Animator anim;

    [SerializeField]
    private LayerMask triggerLayer;

    public bool interactable;

    public delegate void OnTriggerEventHandler(Collider2D collider2D);

    public event OnTriggerEventHandler onTriggerEnter;

    private void OnEnable()
    {
        anim.SetBool(activeHash, false);
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (!interactable)
        {
            return;
        }
        if (((triggerLayer.value & (1 << collision.gameObject.layer))) != 0)
        {
            anim.SetBool(activeHash, true);
            // Any earlier countdown is stopped first, so only the latest entry can fire the event.
            StopAllCoroutines();
            StartCoroutine(Invoke(collision));
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (!interactable)
        {
            return;
        }
        if (((triggerLayer.value & (1 << collision.gameObject.layer))) != 0)
        {
            anim.SetBool(activeHash, false);
            StopAllCoroutines();
        }
    }

    IEnumerator Invoke(Collider2D collision)
    {
        yield return waitTeleport;
        if (onTriggerEnter != null)
        {
            onTriggerEnter.Invoke(collision);
        }
    }
}
