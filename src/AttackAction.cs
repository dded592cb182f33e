public enum AttackAction
{
    None,
    Attack1,
    Attack2,
    Attack3
}
