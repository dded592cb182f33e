using UnityEngine;

/// <summary>
/// Flies a boss along x inside the map limits and turns its body to aim at a point.
/// </summary>
public class MiniBossFly : FlyBase
{
    /// <summary>
    /// Distance kept from each map limit.
    /// </summary>
    private const float LimitOffset = 0.5f;
    /// <summary>
    /// When false Update leaves the position alone.
    /// </summary>
    public bool CanMove = true;

    private Enemy enemy;

    public override void Awake()
    {
        base.Awake();
        enemy = GetComponent<Enemy>();
    }

    /// <summary>
    /// Flies on in the facing direction and turns around at a limit.
    /// </summary>
    void Update()
    {
        if (!CanMove)
            return;
        Move(0);
        if (IsFacingLeft ? !CanMoveLeft : !CanMoveRight)
        {
            if (IsFacingLeft)
                SetFacingRight();
            else
                SetFacingLeft();
        }
        if (IsFacingLeft)
            MoveToLeft();
        else
            MoveToRight();
    }

    public void MoveToLeft()
    {
        Move(-MoveSpeed * Time.deltaTime);
    }

    public void MoveToRight()
    {
        Move(MoveSpeed * Time.deltaTime);
    }

    private void Move(float dx)
    {
        float left = MapManager.Instance.LimitLeft.position.x + LimitOffset;
        float right = MapManager.Instance.LimitRight.position.x - LimitOffset;
        Vector3 position = transform.position;
        position.x = Mathf.Clamp(position.x + dx, left, right);
        transform.position = position;
        CanMoveLeft = position.x > left;
        CanMoveRight = position.x < right;
    }

    public void UpdateFacing()
    {
        UpdateFacing(enemy.TargetTrans.position);
    }

    /// <summary>
    /// Faces the point; a point straight above or below keeps the facing.
    /// </summary>
    public void UpdateFacing(Vector3 position)
    {
        if (position.x < transform.position.x)
            SetFacingLeft();
        else if (position.x > transform.position.x)
            SetFacingRight();
    }

    public void LookTarget(bool updateFacing)
    {
        LookTarget(enemy.TargetTrans.position, updateFacing);
    }

    /// <summary>
    /// Turns the body so its front (right, or left when facing left) points at the position.
    /// </summary>
    public void LookTarget(Vector3 position, bool updateFacing)
    {
        if (updateFacing)
            UpdateFacing(position);
        Vector3 direction = position - transform.position;
        if (IsFacingLeft)
            direction = -direction;
        transform.eulerAngles = new Vector3(0, 0, Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg);
    }
}
