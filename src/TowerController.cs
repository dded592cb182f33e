using UnityEngine;

/// <summary>
/// The defended tower: loses health to enemy hits, shown on its bar if it has one.
/// </summary>
public class TowerController : MonoBehaviour
{
    public float MaxHp = 100;
    public float Hp = 100;
    [SerializeField] private TowerHpbar hpBar;

    public void TakeDam(float dam)
    {
        Hp = Mathf.Max(0, Hp - dam);
        if (hpBar != null)
            hpBar.UpdateProgress(Hp / MaxHp);
    }
}
