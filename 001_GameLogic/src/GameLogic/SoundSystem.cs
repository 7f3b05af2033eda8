using System.Collections.Generic;
using UnityEngine;
using Mango;

namespace GameLogic
{
    /// <summary>
    /// Common sound ids.
    /// </summary>
    public enum SoundID
    {
        COMMON_0001 = 1,    // button click
        COMMON_0002 = 2,    // card select
        COMMON_0012 = 12,   // level up
        COMMON_0015 = 15,   // avatar dead
    }

    /// <summary>
    /// Plays sounds by id on an AudioSource, with a master volume, separate music and effect volumes and switches.
    /// The build ships no sound assets, so each id plays a silent one-second clip named "Sound_id".
    /// </summary>
    public class SoundSystem : Singleton<SoundSystem>
    {
        const int CLIP_FREQUENCY = 44100;

        /// <summary>
        /// The master volume (0 to 1).
        /// </summary>
        public static float VOLUME { get; private set; } = 1f;

        /// <summary>
        /// The music volume (0 to 1), before the master volume.
        /// </summary>
        public static float BG_VOLUME { get; private set; } = 1f;

        static float effectVolume = 1f;
        static bool bgmEnabled = true;
        static bool effectEnabled = true;
        static AudioSource bgmSource;

        readonly Dictionary<int, AudioClip> clips = new Dictionary<int, AudioClip>();
        AudioSource uiSource;

        /// <summary>
        /// Makes the 2D source that plays the sounds not tied to an object.
        /// </summary>
        public void Init()
        {
            if (uiSource)
            {
                return;
            }
            GameObject go = new GameObject("SoundSystem");
            Object.DontDestroyOnLoad(go);
            uiSource = go.AddComponent<AudioSource>();
        }

        /// <summary>
        /// Plays a sound on the system's own source.
        /// </summary>
        public void Play(int id, bool isLoop)
        {
            Init();
            Play(id, uiSource, isLoop);
        }

        /// <summary>
        /// Plays a sound on a source; volume scales the effect volume.
        /// </summary>
        public void Play(int id, AudioSource source, bool isLoop, float volume = 1f)
        {
            if (!source || id <= 0)
            {
                return;
            }
            AudioClip clip;
            if (!clips.TryGetValue(id, out clip))
            {
                clip = AudioClip.Create("Sound_" + id, CLIP_FREQUENCY, 1, CLIP_FREQUENCY, false);
                clips.Add(id, clip);
            }
            source.clip = clip;
            source.loop = isLoop;
            source.volume = VOLUME * effectVolume * volume;
            source.mute = !effectEnabled;
            source.Play();
        }

        /// <summary>
        /// The button click sound.
        /// </summary>
        public static void BtnClick()
        {
            Instance.Play((int)SoundID.COMMON_0001, false);
        }

        /// <summary>
        /// The card select sound.
        /// </summary>
        public static void CardSelect()
        {
            Instance.Play((int)SoundID.COMMON_0002, false);
        }

        /// <summary>
        /// Plays the source's clip as looping music at the music volume.
        /// </summary>
        public static void PlayBgMusic(AudioSource source)
        {
            if (!source)
            {
                return;
            }
            bgmSource = source;
            source.loop = true;
            ApplyBgm();
            source.Play();
        }

        /// <summary>
        /// Sets the master volume.
        /// </summary>
        public static void SetVolume(float volume)
        {
            VOLUME = Mathf.Clamp01(volume);
            ApplyBgm();
        }

        /// <summary>
        /// Sets the music volume.
        /// </summary>
        public static void SetBGMVolume(float volume)
        {
            BG_VOLUME = Mathf.Clamp01(volume);
            ApplyBgm();
        }

        /// <summary>
        /// Sets the effect volume, for sounds played from now on.
        /// </summary>
        public static void SetSoundEffectVolume(float volume)
        {
            effectVolume = Mathf.Clamp01(volume);
        }

        /// <summary>
        /// Turns the music on or off.
        /// </summary>
        public static void BGMEnable(bool enable)
        {
            bgmEnabled = enable;
            ApplyBgm();
        }

        /// <summary>
        /// Turns the effects on or off, for sounds played from now on.
        /// </summary>
        public static void SoundEffectEnable(bool enable)
        {
            effectEnabled = enable;
        }

        static void ApplyBgm()
        {
            if (bgmSource)
            {
                bgmSource.volume = VOLUME * BG_VOLUME;
                bgmSource.mute = !bgmEnabled;
            }
        }
    }
}
