// Stand-in for Unity's AudioSource: nothing is heard; each clip played is recorded in PlayedClips.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        /// <summary>Host: every clip this source has played, in order.</summary>
        public readonly List<AudioClip> PlayedClips = new List<AudioClip>();
        public void PlayOneShot(AudioClip clip, float volumeScale = 1f) { PlayedClips.Add(clip); }
    }
}
