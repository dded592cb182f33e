/*
 * Pairs an audio clip with a playback volume limited to 0–1 in the Inspector.
 */
using UnityEngine;

[System.Serializable]
public class SoundInfor
{ 
    public AudioClip Clip;

    [Range(0, 1)]
    public float Volume = 1;
}
