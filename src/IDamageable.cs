/// <summary>
/// Something that can take damage; DamageInfo reads these to size a hit.
/// </summary>
public interface IDamageable
{
    float Armor { get; }
    float CurrentHp { get; }
    float MaxHP { get; }
}
