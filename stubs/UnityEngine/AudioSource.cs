// Stand-in for Unity's AudioSource: nothing is heard; each clip played is recorded in PlayedClips.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        [SerializeField] AudioClip m_Clip;
        [SerializeField] float m_Volume = 1f;
        [SerializeField] bool m_Loop;
        [System.NonSerialized] float playStart = -1f;

        /// <summary>Host: every clip this source has played, in order (Play and PlayOneShot).</summary>
        public readonly List<AudioClip> PlayedClips = new List<AudioClip>();

        public AudioClip clip { get { return m_Clip; } set { m_Clip = value; } }
        public float volume { get { return m_Volume; } set { m_Volume = Mathf.Clamp01(value); } }
        public bool loop { get { return m_Loop; } set { m_Loop = value; } }

        /// <summary>True from Play until the clip's length has passed in game time (for ever when looping).</summary>
        public bool isPlaying { get { return playStart >= 0f && m_Clip != null && (m_Loop || Time.time - playStart < m_Clip.length); } }

        public void Play() { playStart = Time.time; PlayedClips.Add(m_Clip); }
        public void PlayOneShot(AudioClip clip, float volumeScale = 1f) { PlayedClips.Add(clip); }
    }
}
