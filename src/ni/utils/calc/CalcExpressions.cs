using System;
using System.Collections.Generic;
using System.Globalization;

namespace ni.utils.calc
{
    /// <summary>
    /// Assignments such as "gold=gold+5-tax", run in order: each sets its variable to the sum of its
    /// terms, each a number or a variable.
    /// </summary>
    public class CalcExpressions
    {
        private readonly List<Assignment> myAssignments = new List<Assignment>();

        public void add(CalcVarBase target, List<(float sign, CalcVarBase variable, float number)> terms)
        {
            myAssignments.Add(new Assignment { target = target, terms = terms });
        }

        /// <summary>
        /// Removes every assignment.
        /// </summary>
        public void clear()
        {
            myAssignments.Clear();
        }

        public void execute()
        {
            foreach (Assignment assignment in myAssignments)
            {
                float sum = 0;
                foreach ((float sign, CalcVarBase variable, float number) in assignment.terms)
                {
                    sum += sign * (variable == null ? number : Convert.ToSingle(variable.getValue(), CultureInfo.InvariantCulture));
                }

                assignment.target.setValue(sum);
            }
        }

        private class Assignment
        {
            public CalcVarBase target;
            public List<(float sign, CalcVarBase variable, float number)> terms;
        }
    }
}
