// Stand-in for the Unity engine (not Unity's code): audio members the project calls. Nothing is heard; a source
// keeps its clip and settings.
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
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public float volume { get; set; } = 1f;
        public bool mute { get; set; }
        public float spatialBlend { get; set; }
        public float maxDistance { get; set; } = 500f;
        public AudioRolloffMode rolloffMode { get; set; }

        /// <summary>
        /// Plays the clip: nothing is heard.
        /// </summary>
        public void Play()
        {
        }

        /// <summary>
        /// Stops playing.
        /// </summary>
        public void Stop()
        {
        }
    }
}
