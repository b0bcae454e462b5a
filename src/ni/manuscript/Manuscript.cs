using System.Collections.Generic;
using ni.manuscript.expressions;

namespace ni.manuscript
{
    /// <summary>
    /// Runs the game's script commands by name.
    /// </summary>
    public static class Manuscript
    {
        private static readonly Dictionary<string, IManuscriptExpression> myExpressions = new Dictionary<string, IManuscriptExpression>();

        /// <summary>
        /// Registers a command under its class name.
        /// </summary>
        public static void registerExpression(IManuscriptExpression expression)
        {
            myExpressions[expression.GetType().Name] = expression;
        }

        public static void run(string name)
        {
            myExpressions[name].create().execute();
        }
    }
}
