using UnityEngine;

public class SoundController : MonoBehaviour
{
    public static SoundController Instance;
    public SoundInfor TapButton;
    [SerializeField] private AudioSource effectSource;

    void Awake()
    {
        Instance = this;
    }

    public static void PlaySoundEffect(SoundInfor sound)
    {
        Instance.effectSource.PlayOneShot(sound.Clip, sound.Volume);
    }
}
