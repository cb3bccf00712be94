using UnityEngine;
using UnityEngine.Events;

namespace EduUtils.Sound
{
    /// <summary>
    /// One playing of a sound clip
    /// </summary>
    public class AudibleSound
    {
        public readonly SoundClip Clip;

        public readonly AudioSource Source;

        /// <summary>
        /// Raised when the sound ends
        /// </summary>
        public event UnityAction<AudibleSound> SoundComplete;

        public AudibleSound(SoundClip clip, AudioSource source)
        {
            this.Clip = clip;
            this.Source = source;
        }

        public void complete()
        {
            if (SoundComplete != null)
            {
                SoundComplete(this);
            }
        }
    }
}
