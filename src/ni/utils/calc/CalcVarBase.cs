using System;
using ni.utils.str;

namespace ni.utils.calc
{
    /// <summary>
    /// A named variable of the game's calculation; its listeners hear each change.
    /// </summary>
    public class CalcVarBase
    {
        private readonly Str myName;
        private object myValue;

        public event Action changed;

        public CalcVarBase(Str name, object value)
        {
            myName = name;
            myValue = value;
        }

        public Str getName()
        {
            return myName;
        }

        public object getValue()
        {
            return myValue;
        }

        public void setValue(object value)
        {
            myValue = value;
            changed?.Invoke();
        }
    }
}
