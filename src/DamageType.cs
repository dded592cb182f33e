public enum DamageType
{
    Flat,
    PercentCurHP,
    PercentMaxHP,
    Standard
}
