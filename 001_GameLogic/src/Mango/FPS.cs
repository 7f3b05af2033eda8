/*
 * Works out the average frame rate over windows of checkInterval seconds of Time.time and shows it
 * in a small box at the bottom-left of the screen while showFps is true.
 */
using UnityEngine;

namespace Mango
{
    public class FPS : MonoBehaviour
    {
        public float lastCheckTime = 0.0f;
        public int frameNum = 0;
        public float fpsNum;
        public bool showFps = true;
        public float checkInterval = 1f;

        void Start()
        {
            lastCheckTime = Time.time;
        }

        void Update()
        {
            frameNum++;
            float now = Time.time;
            // Counts frames until more than checkInterval seconds have passed. For example, 61
            // frames over 1.02 s gives about 59.80, and then the count starts again. fpsNum stays
            // 0 until the first window ends.
            if (now > lastCheckTime + checkInterval)
            {
                fpsNum = frameNum / (now - lastCheckTime);
                frameNum = 0;
                lastCheckTime = now;
            }
        }

        void OnGUI()
        {
            if (showFps)
            {
                GUI.backgroundColor = Color.black;
                GUI.contentColor = Color.white;

                if (showFps)
                {

                    // A box 80 by 20 pixels placed against the bottom edge, showing the value with
                    // two decimals.
                    GUI.Box(new Rect(0, Screen.height - 20, 80, 20), " FPS: " + fpsNum.ToString("f2"));
                }
            }
        }
    } 
}
