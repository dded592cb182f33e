using UnityEngine;

public class DefenseModeController : MonoBehaviour
{
    public static DefenseModeController Instance;

    /// <summary>
    /// The tower the player defends.
    /// </summary>
    public TowerController CurTower;

    void Awake()
    {
        Instance = this;
    }
}
