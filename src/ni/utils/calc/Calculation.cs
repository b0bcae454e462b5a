using System.Collections.Generic;
using ni.utils.math;
using ni.utils.str;

namespace ni.utils.calc
{
    /// <summary>
    /// The game's variables by name; a variable is made, at 0, when first asked for.
    /// </summary>
    public class Calculation
    {
        private readonly Dictionary<Str, CalcVarBase> myVariables = new Dictionary<Str, CalcVarBase>();

        public CalcVarBase getVariable(Str name)
        {
            if (!myVariables.TryGetValue(name, out CalcVarBase variable))
            {
                myVariables[name] = variable = new CalcVarBase(name, 0f);
            }

            return variable;
        }

        public int getVariableValueAsInt(Str name)
        {
            return TypeConvert.asInt(getVariable(name).getValue());
        }
    }
}
