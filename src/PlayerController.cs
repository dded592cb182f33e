using UnityEngine;

public class PlayerController : RaycastBase
{
    public static PlayerController Instance;

    /// <summary>
    /// Set by an attacker just before its hit: the next hit knocks the player down, to the left or
    /// to the right.
    /// </summary>
    public static bool Knowndown;
    public static bool KnockdownToLeft;
    public static float LimitLeftPos;
    public static float LimitRightPos;

    public CharacterStateBase State = new CharacterStateBase();
    public LayerMask GroundMask;
    public float PlayerMaxHp = 100;
    public float PlayerHp;
    public bool IsLive;
    /// <summary>
    /// Where the player comes back to: the level start or the last check point.
    /// </summary>
    public Vector3 DefaultPos;
    /// <summary>
    /// Game time at which the stun running now ends; a stunning spear sets it.
    /// </summary>
    public float StunEndTime;

    public Rigidbody2D Rigid { get; private set; }

    void Awake()
    {
        Instance = this;
        GameController.PlayerTrans = transform;
        Rigid = GetComponent<Rigidbody2D>();
    }

    /// <summary>
    /// Starts the player alive at full health with a fresh state; playerIndex is the hero slot the
    /// run is played with.
    /// </summary>
    public void InitPlayerInfor(int playerIndex)
    {
        State = new CharacterStateBase();
        IsLive = true;
        AddFullHp(false);
    }

    public void AddFullHp(bool showEffect)
    {
        PlayerHp = PlayerMaxHp;
        UpdateHpBar();
        if (showEffect)
            EffectManager.Instance.Spawner.Spawn(EffectManager.Instance.HoiMau).position = transform.position;
    }

    /// <summary>
    /// Lowers health (never below 0) and kills the player at 0, which shows the lose choice. With
    /// takeHit the hit also interrupts the player, and a pending knockdown (Knowndown) is taken.
    /// </summary>
    public void TakeDam(float dam, bool isCrit, bool takeHit = true)
    {
        if (!IsLive)
            return;
        PlayerHp = Mathf.Max(0, PlayerHp - dam);
        UpdateHpBar();
        if (takeHit)
        {
            StopAttack();
            State.IsTakeHit = true;
            State.IsKnowndown = Knowndown;
            Knowndown = false;
        }
        if (PlayerHp <= 0)
        {
            IsLive = false;
            PageManager.Instance.GamePopup.SetLose();
        }
    }

    public void TakeDamFromEnemy(float dam, bool isCrit = false)
    {
        TakeDam(dam, isCrit, true);
    }

    private void UpdateHpBar()
    {
        PageManager.Instance.GamePage.UpdateHpWithoutDelay(PlayerHp / PlayerMaxHp);
    }

    public void StopAttack()
    {
        State.IsAttacking = false;
        State.IsJumpAttack = false;
        State.CountAttack = 0;
    }

    public void StopRun()
    {
        State.IsMoveLeft = false;
        State.IsMoveRight = false;
        Rigid.velocity = new Vector2(0, Rigid.velocity.y);
    }

    /// <summary>
    /// This player has no skill of its own running, so there is none to stop.
    /// </summary>
    public void StopSkill()
    {
    }

    public void StopXXHXSkill()
    {
    }

    public void SetCheckPointPosition(Vector3 position)
    {
        DefaultPos = position;
    }
}
