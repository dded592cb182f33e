using UnityEngine;

public class UpgradePage : MonoBehaviour
{
    public static UpgradePage Instance;
}
