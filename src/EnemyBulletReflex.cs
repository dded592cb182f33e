/*
 * A bullet that bounces off surfaces in layerMask, reflecting its velocity about the raycast hit
 * normal, and is collected once its bounce count reaches jumpCount.
 */
using UnityEngine;

[RequireComponent(typeof(CircleCollider2D))]
public class EnemyBulletReflex : EnemyBullet
{
    [SerializeField] private int jumpCount = 3;

    [SerializeField] private LayerMask layerMask;

    private int currentJump;

    private CircleCollider2D col;

    private void Awake()
    {
        this.col = GetComponent<CircleCollider2D>();
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        // Starts at 1, so jumpCount 3 allows two reflections; the next trigger after that collects
        // the bullet.
        this.currentJump = 1;
    }

    protected override void OnTriggerEnter2D(Collider2D collider2D)
    {
        base.OnTriggerEnter2D(collider2D);

        if (currentJump < jumpCount)
        {
            // Probes just past the collider radius along the travel direction; a trigger with no
            // surface found there uses up no bounce.
            var hit = Physics2D.Raycast(this.transform.position, this.Velocity, this.col.radius + 0.2f, this.layerMask);
            if (hit.collider != null)
            {
                currentJump++;
                this.Velocity = Vector3.Reflect(this.Velocity, hit.normal);
            }
        }
        else if (currentJump >= jumpCount)
        {
            Collect();
        }
    }
}
