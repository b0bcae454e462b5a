using System.Globalization;

namespace ni.utils.math
{
    public static class NIMathUtils
    {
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
