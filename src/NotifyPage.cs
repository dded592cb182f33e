using UnityEngine;

public class NotifyPage : MonoBehaviour
{
    public static NotifyPage Instance;
}
