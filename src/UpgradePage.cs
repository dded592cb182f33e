/*
 * Exposes the most recently woken upgrade page and its group of tower upgrade options.
 */
using UnityEngine;

public class UpgradePage : MonoBehaviour
{
    public static UpgradePage Instance;

    public ShopGroup UpgradeTowerGroup;

    private void Awake()
    {
        Instance = this;
    }
}
