/// <summary>
/// Serializable set of flags and counters for a character's movement, jump, dash, attack and hit
/// state. Dashing starts allowed, the attack count starts at zero, and every other flag starts
/// false.
/// </summary>
[System.Serializable]
public class CharacterStateBase
{
    public bool CanDash = true;
    public bool IsMoveLeft;
    public bool IsMoveRight;
    public bool IsJumping;
    public bool IsFalling;
    public bool IsAttacking;
    public int CountAttack = 0;
    public int AttackIndex;
    public bool IsDashing;
    public bool DelayDash;
    public bool CanSwitchAttack;
    public bool CanSwitchAttack3;
    public bool IsTakeHit;
    public bool IsJumpAttack;
    public bool CanDashAttack;
    public bool IsKnowndown;
    public bool JumpAttackHit;
    
    // End dash khi cham vat can
    public bool EndDash;
    // De xet state bien attack
    public bool CanMoveOnAttack;
}
