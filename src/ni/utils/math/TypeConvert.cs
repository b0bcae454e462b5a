using System;
using System.Globalization;

namespace ni.utils.math
{
    public static class TypeConvert
    {
        /// <summary>
        /// A number of any type, or its text, as the nearest int.
        /// </summary>
        public static int asInt(object value)
        {
            return Convert.ToInt32(value, CultureInfo.InvariantCulture);
        }
    }
}
