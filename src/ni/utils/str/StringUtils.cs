using System;
using System.Globalization;
using ni.utils.math;

namespace ni.utils.str
{
    public static class StringUtils
    {
        public static string formatInt(int value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }

        public static string formatAsInt(IComparable value)
        {
            return formatInt(TypeConvert.asInt(value));
        }
    }
}
