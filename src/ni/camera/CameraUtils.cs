using UnityEngine;

namespace ni.camera
{
    /// <summary>
    /// The screen's edges in world units, seen through the main orthographic camera.
    /// </summary>
    public static class CameraUtils
    {
        public const float ASPECT_4_BY_3 = 4f / 3f;
        public const float ASPECT_16_BY_9 = 16f / 9f;

        public static float getAspect()
        {
            return Camera.main.aspect;
        }

        public static float getMinX()
        {
            return Camera.main.transform.position.x - Camera.main.orthographicSize * getAspect();
        }

        public static float getMinY()
        {
            return Camera.main.transform.position.y - Camera.main.orthographicSize;
        }
    }
}
