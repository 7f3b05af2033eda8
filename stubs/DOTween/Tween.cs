// Stand-in for DOTween (not DOTween's code): the members the project calls, written from its callers.
// A tween is stepped once per engine frame by a hidden "[DOTween]" object, by Time.deltaTime.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// Easing curves.
    /// </summary>
    public enum Ease
    {
        Unset,
        Linear,
        InQuad,
        OutQuad,
        OutBack,
    }

    /// <summary>
    /// How a looping tween starts each new loop.
    /// </summary>
    public enum LoopType
    {
        Restart,
        Yoyo,
        Incremental,
    }

    /// <summary>
    /// A value animated from a start to an end over a duration, applied through a setter each frame.
    /// </summary>
    public class Tweener
    {
        readonly Action<float> apply;
        internal float elapsed;
        int loopsDone;

        /// <summary>
        /// Length of one loop in seconds.
        /// </summary>
        public readonly float duration;
        internal Ease ease = Ease.OutQuad;
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;
        internal bool autoKill = true;
        internal Action onComplete;
        internal bool isBackwards;

        /// <summary>
        /// True while the tween advances.
        /// </summary>
        public bool isPlaying { get; internal set; }

        /// <summary>
        /// True once it was killed; it no longer advances.
        /// </summary>
        public bool isKilled { get; internal set; }

        /// <summary>
        /// A tween that calls apply with its eased progress (0 to 1); it starts playing at once, as DOTween's do.
        /// </summary>
        internal Tweener(Action<float> apply, float duration)
        {
            this.apply = apply;
            this.duration = duration;
            isPlaying = true;
            DOTweenComponent.Add(this);
        }

        internal void Step(float dt)
        {
            if (!isPlaying || isKilled)
            {
                return;
            }
            elapsed = isBackwards ? elapsed - dt : elapsed + dt;
            bool ended = isBackwards ? elapsed <= 0 : elapsed >= duration;
            elapsed = Mathf.Clamp(elapsed, 0, duration);
            float t = duration <= 0 ? (isBackwards ? 0 : 1) : elapsed / duration;
            bool yoyoBack = loopType == LoopType.Yoyo && loopsDone % 2 == 1;
            apply(Evaluate(ease, yoyoBack ? 1 - t : t));
            if (!ended)
            {
                return;
            }
            if (isBackwards)
            {
                // Rewound to the start: it stops there, without completing.
                isPlaying = false;
                return;
            }
            loopsDone++;
            if (loops < 0 || loopsDone < loops)
            {
                elapsed = 0;
                return;
            }
            isPlaying = false;
            if (onComplete != null)
            {
                onComplete();
            }
            if (autoKill)
            {
                Kill();
            }
        }

        /// <summary>
        /// Starts again from the beginning, forwards.
        /// </summary>
        public void Restart()
        {
            elapsed = 0;
            loopsDone = 0;
            isBackwards = false;
            isKilled = false;
            isPlaying = true;
            DOTweenComponent.Add(this);
        }

        /// <summary>
        /// Stops it for good.
        /// </summary>
        public void Kill()
        {
            isKilled = true;
            isPlaying = false;
        }

        /// <summary>
        /// The eased value of progress t (0 to 1).
        /// </summary>
        static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.Linear:
                    return t;
                case Ease.InQuad:
                    return t * t;
                case Ease.OutBack:
                    const float s = 1.70158f;
                    float u = t - 1;
                    return 1 + (s + 1) * u * u * u + s * u * u;
                default:
                    return 1 - (1 - t) * (1 - t);
            }
        }
    }

    /// <summary>
    /// The generic way to tween a value.
    /// </summary>
    public class DOTween
    {
        /// <summary>
        /// Tweens a float from the getter's value to endValue, handing each step to the setter.
        /// </summary>
        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            float from = getter();
            return new Tweener(k => setter(from + (endValue - from) * k), duration);
        }

        /// <summary>
        /// Tweens a colour from the getter's value to endValue, handing each step to the setter.
        /// </summary>
        public static Tweener To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration)
        {
            Color from = getter();
            return new Tweener(k => setter(Color.Lerp(from, endValue, k)), duration);
        }
    }

    /// <summary>
    /// The settings calls, chained as DOTween's are.
    /// </summary>
    public static class TweenSettingsExtensions
    {
        /// <summary>
        /// Sets the easing curve.
        /// </summary>
        public static Tweener SetEase(this Tweener t, Ease ease)
        {
            t.ease = ease;
            return t;
        }

        /// <summary>
        /// Whether the tween is killed when it completes.
        /// </summary>
        public static Tweener SetAutoKill(this Tweener t, bool autoKill)
        {
            t.autoKill = autoKill;
            return t;
        }

        /// <summary>
        /// Number of loops (-1 forever) and how each starts.
        /// </summary>
        public static Tweener SetLoops(this Tweener t, int loops, LoopType loopType)
        {
            t.loops = loops == 0 ? 1 : loops;
            t.loopType = loopType;
            return t;
        }

        /// <summary>
        /// Called when the last loop ends.
        /// </summary>
        public static Tweener OnComplete(this Tweener t, Action action)
        {
            t.onComplete = action;
            return t;
        }
    }

    /// <summary>
    /// The control calls.
    /// </summary>
    public static class TweenExtensions
    {
        /// <summary>
        /// Plays forwards from where it is; nothing when it is at its end.
        /// </summary>
        public static void PlayForward(this Tweener t)
        {
            t.isBackwards = false;
            t.isPlaying = !t.isKilled && t.elapsed < t.duration;
        }

        /// <summary>
        /// Plays backwards from where it is to its start; nothing when it is at its start.
        /// </summary>
        public static void PlayBackwards(this Tweener t)
        {
            t.isBackwards = true;
            t.isPlaying = !t.isKilled && t.elapsed > 0;
        }

        /// <summary>
        /// Halts it where it is.
        /// </summary>
        public static void Pause(this Tweener t)
        {
            t.isPlaying = false;
        }

        /// <summary>
        /// True while it advances.
        /// </summary>
        public static bool IsPlaying(this Tweener t)
        {
            return t.isPlaying;
        }
    }

    /// <summary>
    /// The tweens that the project makes on Transforms.
    /// </summary>
    public static class ShortcutExtensions
    {
        /// <summary>
        /// Moves the world position to a point.
        /// </summary>
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = target.position;
            return new Tweener(k => { if (target) target.position = from + (endValue - from) * k; }, duration);
        }

        /// <summary>
        /// Moves the local position to a point.
        /// </summary>
        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = target.localPosition;
            return new Tweener(k => { if (target) target.localPosition = from + (endValue - from) * k; }, duration);
        }

        /// <summary>
        /// Scales to a size.
        /// </summary>
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = target.localScale;
            return new Tweener(k => { if (target) target.localScale = from + (endValue - from) * k; }, duration);
        }

        /// <summary>
        /// Turns the local Euler angles to a value.
        /// </summary>
        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = target.localEulerAngles;
            return new Tweener(k => { if (target) target.localEulerAngles = from + (endValue - from) * k; }, duration);
        }
    }

    /// <summary>
    /// Steps every live tween once per engine frame (on a hidden object made with the first tween).
    /// </summary>
    public class DOTweenComponent : MonoBehaviour
    {
        static readonly List<Tweener> tweens = new List<Tweener>();
        static DOTweenComponent runner;

        internal static void Add(Tweener t)
        {
            if (!runner)
            {
                GameObject go = new GameObject("[DOTween]");
                DontDestroyOnLoad(go);
                runner = go.AddComponent<DOTweenComponent>();
            }
            if (!tweens.Contains(t))
            {
                tweens.Add(t);
            }
        }

        void Update()
        {
            foreach (Tweener t in tweens.ToArray())
            {
                t.Step(Time.deltaTime);
            }
            tweens.RemoveAll(t => t.isKilled);
        }
    }
}

namespace DG.Tweening.Core
{
    /// <summary>
    /// Reads the tweened value.
    /// </summary>
    public delegate T DOGetter<out T>();

    /// <summary>
    /// Writes the tweened value.
    /// </summary>
    public delegate void DOSetter<in T>(T pNewValue);
}
