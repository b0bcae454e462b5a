using System.Collections.Generic;

namespace ni.utils.str
{
    /// <summary>
    /// An interned string: create gives one instance per text, so two Str compare by reference.
    /// </summary>
    public class Str
    {
        private static readonly Dictionary<string, Str> myPool = new Dictionary<string, Str>();

        public readonly string String;

        private Str(string text)
        {
            String = text;
        }

        public static Str create(string text)
        {
            if (!myPool.TryGetValue(text, out Str str))
            {
                str = new Str(text);
                myPool.Add(text, str);
            }

            return str;
        }

        public static bool isNullOrEmpty(Str str)
        {
            return str == null || str.String.Length == 0;
        }

        public override string ToString()
        {
            return String;
        }
    }
}
