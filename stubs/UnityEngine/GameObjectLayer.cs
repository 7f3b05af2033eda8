// Stand-in for the Unity engine (not Unity's code): the members the project calls, written from its callers.
namespace UnityEngine
{
    /// <summary>
    /// The object's layer and tag.
    /// </summary>
    public sealed partial class GameObject
    {
        /// <summary>
        /// The layer, 0..31 (the layer's bit in a LayerMask is 1 &lt;&lt; layer).
        /// </summary>
        public int layer { get; set; }

        public string tag { get; set; } = "Untagged";

        public bool CompareTag(string value)
        {
            return tag == value;
        }
    }
}
