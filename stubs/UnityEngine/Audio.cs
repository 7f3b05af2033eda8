// Stand-in for the Unity engine (not Unity's code): audio members the project calls. Nothing is heard; a source
// records what it plays and for how long.
namespace UnityEngine
{
    /// <summary>
    /// How a 3D sound fades with distance.
    /// </summary>
    public enum AudioRolloffMode
    {
        Logarithmic,
        Linear,
        Custom,
    }

    /// <summary>
    /// A sound asset.
    /// </summary>
    public class AudioClip : Object
    {
        /// <summary>
        /// Length in seconds.
        /// </summary>
        public float length { get; private set; }

        /// <summary>
        /// A clip of lengthSamples samples a channel at frequency samples a second; it holds no sound.
        /// </summary>
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    /// <summary>
    /// Plays a clip on an object.
    /// </summary>
    public class AudioSource : Behaviour
    {
        float startTime;
        bool started;

        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public float volume { get; set; } = 1f;
        public bool mute { get; set; }
        public float spatialBlend { get; set; }
        public float maxDistance { get; set; } = 500f;
        public AudioRolloffMode rolloffMode { get; set; }

        /// <summary>
        /// True from Play until Stop, or until the clip's length has passed when it does not loop.
        /// </summary>
        public bool isPlaying
        {
            get { return started && clip != null && (loop || Time.time < startTime + clip.length); }
        }

        /// <summary>
        /// Plays the clip from its start.
        /// </summary>
        public void Play()
        {
            started = true;
            startTime = Time.time;
        }

        /// <summary>
        /// Stops playing.
        /// </summary>
        public void Stop()
        {
            started = false;
        }
    }
}
