/*
 * A homing rocket: Follow sets the target and the starting heading, and each Update steers the
 * heading toward the target, moves at Speed and turns the sprite to face the heading; touching
 * ground or timing out collects it and spawns an optional effect.
 */
using UnityEngine;

public class EnemyRocket : EnemyBullet
{
    [SerializeField]
    private GameObject effectPrefab;

    [SerializeField]
    private LayerMask groundLayer;

    [SerializeField]
    private float rotateSpeed = 10f;

    private Collider2D myCollider;

    private Vector3 angle;

    // is lockon a target
    private bool isFollow;

    private Vector3 moveDirect;

    private Transform target;

    protected virtual void Awake()
    {
        myCollider = GetComponent<Collider2D>();
    }

    public void Follow(Transform target, Vector3 startDirection)
    {
        this.target = target;
        this.moveDirect = startDirection;
        // Faces the start direction at once, before the first Update.
        this.angle.z = GameHelper.GetAngle(transform, transform.position + moveDirect);
        this.transform.eulerAngles = angle;
    }

    protected override void Update()
    {
        if (AutoDisable && Time.time > disableTime)
        {
            Collect();
        }

        // Until Follow supplies a target, this Update only checks the timeout.
        if (target == null) return;

        // A lerp factor of rotateSpeed*deltaTime, e.g. 10*0.016=0.16, blends 16% toward the target
        // each frame; renormalizing keeps the speed constant.
        this.moveDirect = Vector3.Lerp(this.moveDirect, target.position - transform.position, rotateSpeed * Time.deltaTime);
        this.moveDirect = this.moveDirect.normalized;
        transform.position += moveDirect * Speed * Time.deltaTime;

        this.angle.z = GameHelper.GetAngle(transform, transform.position + this.moveDirect);
        this.transform.eulerAngles = angle;
    }

    protected override void OnTriggerEnter2D(Collider2D collider2D)
    {
        base.OnTriggerEnter2D(collider2D);

        if (myCollider.IsTouchingLayers(this.groundLayer))
        {
            Collect();
        }
    }

    public override void Collect()
    {
        // The guard keeps repeated Collect calls from spawning the effect again.
        if (Collected) return;
        base.Collect();
        if (effectPrefab != null)
        {
            EffectManager.Instance.Spawner.Spawn(effectPrefab, transform.position, Quaternion.identity);
        }
    }
}
