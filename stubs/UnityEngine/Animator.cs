// Stand-in for the Unity engine (not Unity's code): the Animator family, only the members the game calls.
// There is no animation: the Animator records its parameters and the state it was told to play, and reports them.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// An animation clip: a name and a length in seconds.
    /// </summary>
    public class AnimationClip : Object
    {
        /// <summary>
        /// The clip's length in seconds.
        /// </summary>
        public float length;
    }

    /// <summary>
    /// An animator controller: no clips (there is no animation).
    /// </summary>
    public class RuntimeAnimatorController : Object
    {
        /// <summary>
        /// The controller's clips: none.
        /// </summary>
        public AnimationClip[] animationClips
        {
            get { return new AnimationClip[0]; }
        }
    }

    /// <summary>
    /// The state an animator layer is in.
    /// </summary>
    public struct AnimatorStateInfo
    {
    }

    /// <summary>
    /// A clip playing on an animator layer.
    /// </summary>
    public struct AnimatorClipInfo
    {
        /// <summary>
        /// The clip.
        /// </summary>
        public AnimationClip clip { get; internal set; }

        /// <summary>
        /// The clip's blend weight.
        /// </summary>
        public float weight { get; internal set; }
    }

    /// <summary>
    /// Records the parameters set on it and the state it was told to play.
    /// </summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        /// <summary>
        /// The playback speed.
        /// </summary>
        public float speed = 1f;

        /// <summary>
        /// Whether the root bone's motion moves the object.
        /// </summary>
        public bool applyRootMotion;

        /// <summary>
        /// The controller; without one, no state plays.
        /// </summary>
        public RuntimeAnimatorController runtimeAnimatorController;

        /// <summary>
        /// The state last given to Play ("Base Layer.ready"), or empty.
        /// </summary>
        public string currentState { get; private set; } = string.Empty;

        public void SetInteger(string name, int value)
        {
            ints[name] = value;
        }

        public int GetInteger(string name)
        {
            int v;
            return ints.TryGetValue(name, out v) ? v : 0;
        }

        public void SetFloat(string name, float value)
        {
            floats[name] = value;
        }

        public float GetFloat(string name)
        {
            float v;
            return floats.TryGetValue(name, out v) ? v : 0f;
        }

        /// <summary>
        /// Plays a state at once (no transition).
        /// </summary>
        public void Play(string stateName)
        {
            currentState = stateName;
        }

        /// <summary>
        /// There are no blended transitions: a state change is immediate.
        /// </summary>
        public bool IsInTransition(int layerIndex)
        {
            return false;
        }

        /// <summary>
        /// The controller's clip whose name is the current state's short name, if any.
        /// </summary>
        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex)
        {
            if (runtimeAnimatorController == null)
            {
                return new AnimatorClipInfo[0];
            }
            string shortName = currentState.Substring(currentState.LastIndexOf('.') + 1);
            foreach (AnimationClip clip in runtimeAnimatorController.animationClips)
            {
                if (clip && clip.name == shortName)
                {
                    return new[] { new AnimatorClipInfo { clip = clip, weight = 1f } };
                }
            }
            return new AnimatorClipInfo[0];
        }
    }
}
