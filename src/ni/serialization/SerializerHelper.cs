using System.Globalization;
using ni.utils.math;
using UnityEngine;

namespace ni.serialization
{
    public static class SerializerHelper
    {
        /// <summary>
        /// "r;g;b;a", each channel as a float.
        /// </summary>
        public static string stringFromColor(Color color)
        {
            return string.Join(";", color.r.ToString(CultureInfo.InvariantCulture), color.g.ToString(CultureInfo.InvariantCulture),
                color.b.ToString(CultureInfo.InvariantCulture), color.a.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Reads what stringFromColor wrote; a missing channel is 0.
        /// </summary>
        public static Color colorFromString(string text)
        {
            string[] channels = (text + ";;;").Split(';');
            return new Color(NIMathUtils.ParseToFloat(channels[0]), NIMathUtils.ParseToFloat(channels[1]),
                NIMathUtils.ParseToFloat(channels[2]), NIMathUtils.ParseToFloat(channels[3]));
        }
    }
}
