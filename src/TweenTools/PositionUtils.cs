using System;
using UnityEngine;

namespace TweenTools
{
    public static class PositionUtils
    {
        /// <summary>
        /// Sets the local x.
        /// </summary>
        public static void setLocalX(Transform transform, float x)
        {
            Vector3 position = transform.localPosition;
            transform.localPosition = new Vector3(x, position.y, position.z);
        }

        /// <summary>
        /// Sets the local y.
        /// </summary>
        public static void setLocalY(Transform transform, float y)
        {
            Vector3 position = transform.localPosition;
            transform.localPosition = new Vector3(position.x, y, position.z);
        }

        /// <summary>
        /// Sets the local z.
        /// </summary>
        public static void setLocalZ(Transform transform, float z)
        {
            Vector3 position = transform.localPosition;
            transform.localPosition = new Vector3(position.x, position.y, z);
        }

        /// <summary>
        /// Sets a uniform local scale.
        /// </summary>
        public static void setScale(RectTransform transform, float scale)
        {
            transform.localScale = new Vector3(scale, scale, scale);
        }

        public static Vector3 setX(Vector3 position, float x)
        {
            return new Vector3(x, position.y, position.z);
        }

        /// <summary>
        /// Packs a colour as 0xRRGGBBAA, a byte a channel.
        /// </summary>
        public static uint packColor(Color color)
        {
            return toByte(color.r) << 24 | toByte(color.g) << 16 | toByte(color.b) << 8 | toByte(color.a);
        }

        /// <summary>
        /// Unpacks a colour that packColor packed.
        /// </summary>
        public static Color unpackColor(uint rgba)
        {
            return new Color((rgba >> 24) / 255f, (rgba >> 16 & 0xFF) / 255f, (rgba >> 8 & 0xFF) / 255f, (rgba & 0xFF) / 255f);
        }

        private static uint toByte(float channel)
        {
            return (uint) Math.Round(Mathf.Clamp(channel, 0, 1) * 255);
        }
    }
}
