using UnityEngine;

public class SoundController : MonoBehaviour
{
    public static SoundController Instance;
}
