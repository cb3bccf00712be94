// Stand-in for Unity: not the Unity engine, only the built-in components and assets that the
// project's scripts call, doing the work the scripts rely on.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Draws a sprite; here only its color and sorting
    /// </summary>
    public class SpriteRenderer : Component
    {
        public Color color = Color.white;

        public int sortingOrder;

        public string sortingLayerName = "Default";
    }

    /// <summary>
    /// Plays animation states; here it keeps the last state played
    /// </summary>
    public class Animator : Behaviour
    {
        public string state;

        public void Play(string stateName) { state = stateName; }
    }

    /// <summary>
    /// A particle effect, alive for its duration from when it was made
    /// </summary>
    public class ParticleSystem : Component
    {
        public float duration = 1;

        readonly float startTime = Time.time;

        public bool IsAlive() { return Time.time - startTime < duration; }
    }

    /// <summary>
    /// Sound data: a name and a length
    /// </summary>
    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    /// <summary>
    /// Plays a clip: writes "sound: name" and plays for the clip's length
    /// </summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        public float volume = 1;

        float startTime = float.NaN;

        public bool isPlaying { get { return clip != null && Time.time - startTime < clip.length; } }

        public void Play()
        {
            Console.WriteLine("sound: " + clip.name);
            startTime = Time.time;
        }

        public void Stop() { startTime = float.NaN; }
    }

    /// <summary>
    /// A 1x1 square round its object's position; takes mouse messages and trigger overlaps
    /// </summary>
    public class Collider2D : Behaviour
    {
        internal bool Overlaps(Collider2D other)
        {
            Vector3 a = transform.position, b = other.transform.position;
            return Math.Abs(a.x - b.x) < 1 && Math.Abs(a.y - b.y) < 1;
        }
    }

    public class BoxCollider2D : Collider2D { }

    public class CircleCollider2D : Collider2D { }

    public class PolygonCollider2D : Collider2D { }

    /// <summary>
    /// Moves its object by its velocity each frame; mass 1, no gravity
    /// </summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            velocity = velocity + (mode == ForceMode2D.Impulse ? force : force * Time.deltaTime);
        }
    }
}
