using UnityEngine;

namespace EduUtils.Sound
{
    /// <summary>
    /// A clip added to the sound manager on a layer
    /// </summary>
    public class SoundClip
    {
        public readonly AudioClip Clip;

        public readonly SoundLayer Layer;

        private readonly SoundManager manager;

        public SoundClip(AudioClip clip, SoundLayer layer, SoundManager manager)
        {
            this.Clip = clip;
            this.Layer = layer;
            this.manager = manager;
        }

        /// <summary>
        /// Length in seconds
        /// </summary>
        public float Length
        {
            get { return Clip.length; }
        }

        public AudibleSound Play()
        {
            return manager.Play(this);
        }
    }
}
