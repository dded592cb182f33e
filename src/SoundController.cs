/*
 * Plays sound effects through one AudioSource. Awake stores the component in Instance, and the
 * static PlaySoundEffect methods use that Instance.
 */
using UnityEngine;

public class SoundController : MonoBehaviour
{
    public static SoundController Instance;
    public SoundInfor TapButton;
    public SoundInfor BoxBreak;
    public SoundInfor BossDie;
    public SoundInfor EnemyAppear;
    public SoundInfor Enemy1Attack;
    public SoundInfor Enemy2Attack;
    public SoundInfor Enemy3Attack;
    public SoundInfor Enemy5Attack;
    [SerializeField] private AudioSource effectSource;

    void Awake()
    {
        // Of several SoundControllers, the last one to wake is the one the static methods use.
        Instance = this;
    }

    public static void PlaySoundEffect(SoundInfor sound)
    {
        // PlayOneShot plays the clip over any effect already sounding, at the SoundInfor's own
        // volume.
        Instance.effectSource.PlayOneShot(sound.Clip, sound.Volume);
    }

    public static void PlaySoundEffect(AudioClip clip)
    {
        Instance.effectSource.PlayOneShot(clip);
    }
}
