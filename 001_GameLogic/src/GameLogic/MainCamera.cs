using Mango.GameData;
using UnityEngine;

namespace GameLogic
{
    /// <summary>
    /// The scene camera's follower: after each frame it sits behind its target at the distance and angles of the
    /// main_camera data (row 1), looking at it, with that row's field of view.
    /// </summary>
    public class MainCamera : MonoBehaviour
    {
        /// <summary>
        /// The camera of the loaded scene.
        /// </summary>
        public static MainCamera Instance { get; private set; }

        /// <summary>
        /// What the camera follows.
        /// </summary>
        public Transform target;

        public float distance = 20f;
        public float rotateX = 45f;
        public float rotateY = 0f;

        void Awake()
        {
            Instance = this;
            MainCameraData data;
            if (GameData<MainCameraData>.dataMap != null && GameData<MainCameraData>.dataMap.TryGetValue(1, out data))
            {
                distance = data.mainCameraDistance;
                rotateX = data.mainCameraRotateX;
                rotateY = data.mainCameraRotateY;
                Camera cam = GetComponent<Camera>();
                if (cam && data.mainCameraFov > 0)
                {
                    cam.fieldOfView = data.mainCameraFov;
                }
            }
        }

        void LateUpdate()
        {
            if (!target)
            {
                return;
            }
            Quaternion rotation = Quaternion.Euler(rotateX, rotateY, 0);
            transform.rotation = rotation;
            transform.position = target.position - rotation * Vector3.forward * distance;
        }

        void OnDestroy()
        {
            if (Instance == this)
            {
                Instance = null;
            }
        }
    }
}
