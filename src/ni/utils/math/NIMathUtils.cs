using System;
using System.Globalization;

namespace ni.utils.math
{
    public static class NIMathUtils
    {
        private static readonly Random myRandom = new Random();

        /// <summary>
        /// A random whole number from min to max, both included.
        /// </summary>
        public static int randomNormal(int min, int max)
        {
            return myRandom.Next(min, max + 1);
        }

        /// <summary>
        /// Equal within float rounding.
        /// </summary>
        public static bool equal(float a, float b)
        {
            return Math.Abs(a - b) < 0.0001f;
        }

        /// <summary>
        /// Reads a float written with a dot; text that is not a number gives 0.
        /// </summary>
        public static float ParseToFloat(string text)
        {
            float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out float value);
            return value;
        }
    }
}
