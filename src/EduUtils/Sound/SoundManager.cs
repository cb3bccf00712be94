/*
 * Keeps one manager object, made on first use, that grows a pool of AudioSource components on
 * itself and reuses any source that no playing sound holds. Clips are wrapped with a SoundLayer
 * looked up by name, and every clip on that name shares the layer, so changing its Volume reaches
 * all of them. Each frame Update copies each layer's volume onto the sources still playing. It
 * also drops sounds whose source has stopped and calls their complete method, while StopAll clears
 * the list without completing anything.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace EduUtils.Sound
{
    /// <summary>
    /// Plays sound clips by layer through audio sources on its own object
    /// </summary>
    public class SoundManager : MonoBehaviour
    {
        /// <summary>
        /// Set by getInstance and cleared by reset. If the object is destroyed some other way,
        /// Unity's overloaded == makes this compare equal to null, so getInstance builds a fresh
        /// manager.
        /// </summary>
        private static SoundManager instance;

        private readonly Dictionary<string, SoundLayer> layers = new Dictionary<string, SoundLayer>();

        private readonly List<AudioSource> sources = new List<AudioSource>();

        /// <summary>
        /// These are the sounds started by Play and not yet seen finished or stopped. A source
        /// counts as free exactly when no entry here holds it.
        /// </summary>
        private readonly List<AudibleSound> playing = new List<AudibleSound>();

        /// <summary>
        /// Drops the current manager with its clips
        /// </summary>
        public static void reset()
        {
            if (instance != null)
            {
                Destroy(instance.gameObject);
            }
            instance = null;
        }

        public static SoundManager getInstance()
        {
            if (instance == null)
            {
                instance = new GameObject("SoundManager").AddComponent<SoundManager>();
            }
            return instance;
        }

        /// <summary>
        /// The layer, made on first use
        /// </summary>
        public SoundLayer getLayerByName(string name)
        {
            SoundLayer layer;
            if (!layers.TryGetValue(name, out layer))
            {
                // Two calls with the same text share one layer. The SoundMainType overloads use
                // the enum name, so SFX and the string "SFX" reach the same layer.
                layer = layers[name] = new SoundLayer();
            }
            return layer;
        }

        public SoundClip addSound(AudioClip clip, string layer)
        {
            return new SoundClip(clip, getLayerByName(layer), this);
        }

        public SoundClip addSound(AudioClip clip, SoundMainType layer)
        {
            return addSound(clip, layer.ToString());
        }

        public List<SoundClip> addSounds(AudioClip[] clips, string layer)
        {
            return clips.Select(clip => addSound(clip, layer)).ToList();
        }

        public List<SoundClip> addSounds(AudioClip[] clips, SoundMainType layer)
        {
            return addSounds(clips, layer.ToString());
        }

        /// <summary>
        /// Plays the clip on a free audio source at its layer's volume
        /// </summary>
        public AudibleSound Play(SoundClip clip)
        {
            // A source stays taken until Update sees it stopped or StopAll clears the list, so two
            // Play calls in one frame get two sources. For example, with three sources of which
            // two are held, the third is reused; with all three held, a fourth is added.
            AudioSource source = sources.FirstOrDefault(s => playing.All(p => p.Source != s));
            if (source == null)
            {
                source = gameObject.AddComponent<AudioSource>();
                sources.Add(source);
            }
            source.clip = clip.Clip;
            source.volume = clip.Layer.Volume;
            source.Play();
            AudibleSound sound = new AudibleSound(clip, source);
            playing.Add(sound);
            return sound;
        }

        public bool IsPlaying(SoundClip clip)
        {
            return playing.Any(sound => sound.Clip == clip && sound.Source.isPlaying);
        }

        public void StopAll()
        {
            foreach (AudibleSound sound in playing)
            {
                sound.Source.Stop();
            }
            // Sounds stopped here are dropped without calling complete, so nothing is raised for
            // them.
            playing.Clear();
        }

        /// <summary>
        /// Keeps the volumes on their layers and raises SoundComplete for the sounds that ended
        /// </summary>
        void Update()
        {
            // Iterates a copy because finished sounds are removed inside the loop. Removal comes
            // before complete, so a handler that plays again can reuse this source.
            foreach (AudibleSound sound in playing.ToList())
            {
                sound.Source.volume = sound.Clip.Layer.Volume;
                if (!sound.Source.isPlaying)
                {
                    playing.Remove(sound);
                    sound.complete();
                }
            }
        }
    }
}
