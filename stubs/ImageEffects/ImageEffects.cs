// Stand-in for Unity's Standard Assets image effects (not their code): the members the project calls. Nothing is
// rendered; the components hold their settings and are switched on and off.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    /// <summary>
    /// Renders the camera's picture in gray while enabled.
    /// </summary>
    public class Grayscale : MonoBehaviour
    {
    }

    /// <summary>
    /// Twirls the camera's picture around its center while enabled.
    /// </summary>
    public class Twirl : MonoBehaviour
    {
        public Vector2 radius = new Vector2(0.3f, 0.3f);
        public float angle = 50f;
    }
}
