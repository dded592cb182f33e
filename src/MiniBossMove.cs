using UnityEngine;

/// <summary>
/// Walks a ground boss toward, away from or at random along x at MoveSpeed, inside the map limits.
/// </summary>
public class MiniBossMove : MonoBehaviour
{
    public enum MoveType
    {
        Random,
        FollowTarget,
        HideTarget
    }

    public MoveType moveType;
    public float MoveSpeed = 3;
    /// <summary>
    /// Distance kept from each map limit.
    /// </summary>
    private const float LimitOffset = 0.5f;
    public bool IsFacingLeft;
    public bool CanMoveLeft = true;
    public bool CanMoveRight = true;
    /// <summary>
    /// When false the motor only keeps CanMoveLeft/CanMoveRight up to date.
    /// </summary>
    public bool CanMove = true;

    private Enemy enemy;
    private bool randomLeft;

    void Awake()
    {
        enemy = GetComponent<Enemy>();
    }

    void OnEnable()
    {
        randomLeft = Random.Range(0, 2) == 0;
    }

    void Update()
    {
        UpdateLimits();
        if (!CanMove)
            return;

        bool toLeft;
        switch (moveType)
        {
            case MoveType.FollowTarget:
                UpdateFacing();
                toLeft = IsFacingLeft;
                break;
            case MoveType.HideTarget:
                toLeft = enemy.TargetTrans.position.x > transform.position.x;
                break;
            default:
                // Wanders and turns around at a limit.
                if ((randomLeft && !CanMoveLeft) || (!randomLeft && !CanMoveRight))
                    randomLeft = !randomLeft;
                toLeft = randomLeft;
                SetFacing(toLeft);
                break;
        }

        if (toLeft ? !CanMoveLeft : !CanMoveRight)
            return;
        Vector3 position = transform.position;
        position.x += (toLeft ? -MoveSpeed : MoveSpeed) * Time.deltaTime;
        position.x = Mathf.Clamp(position.x, MapManager.Instance.LimitLeft.position.x + LimitOffset, MapManager.Instance.LimitRight.position.x - LimitOffset);
        transform.position = position;
        UpdateLimits();
    }

    private void UpdateLimits()
    {
        float x = transform.position.x;
        CanMoveLeft = x > MapManager.Instance.LimitLeft.position.x + LimitOffset;
        CanMoveRight = x < MapManager.Instance.LimitRight.position.x - LimitOffset;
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
        if (position.x != transform.position.x)
            SetFacing(position.x < transform.position.x);
    }

    /// <summary>
    /// Facing left mirrors the boss by a negative x scale.
    /// </summary>
    private void SetFacing(bool left)
    {
        IsFacingLeft = left;
        Vector3 scale = transform.localScale;
        scale.x = left ? -Mathf.Abs(scale.x) : Mathf.Abs(scale.x);
        transform.localScale = scale;
    }
}
