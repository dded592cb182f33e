/// <summary>
/// Two pool kinds, Effect and PlayerBullet, valued 0 and 1 in order.
/// </summary>
public enum PoolType
{
    Effect,
    PlayerBullet
}
