/*
 * Converts colors to and from semicolon-separated text, and turns assignment strings into
 * calculation expressions. stringFromColor writes each channel with the invariant culture, so a
 * decimal point is always a dot whatever the locale, and colorFromString reads that text back.
 * createExpressionsAndVariablesFromString looks up every variable it names in AppInfo.calculation.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using ni.game.based;
using ni.utils.calc;
using ni.utils.math;
using ni.utils.str;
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
            // The three extra separators ensure at least four parts: "1;0.5" becomes "1;0.5;;;",
            // which splits into "1", "0.5" and empty parts for blue and alpha.
            string[] channels = (text + ";;;").Split(';');
            return new Color(NIMathUtils.ParseToFloat(channels[0]), NIMathUtils.ParseToFloat(channels[1]),
                NIMathUtils.ParseToFloat(channels[2]), NIMathUtils.ParseToFloat(channels[3]));
        }
    
        /// <summary>
        /// Reads assignments such as "gold=gold+5;wood=3" into expressions, and their target
        /// variables, from the game's calculation, into variables.
        /// </summary>
        public static void createExpressionsAndVariablesFromString(string text, CalcExpressions expressions, List<CalcVarBase> variables)
        {
            // Empty pieces from doubled or trailing semicolons are dropped, and each piece is
            // trimmed.
            foreach (string assignment in text.Split(';', System.StringSplitOptions.RemoveEmptyEntries | System.StringSplitOptions.TrimEntries))
            {
                // Splits at the first '=' only; a piece with no '=' has no sides[1], and the regex
                // step below throws.
                string[] sides = assignment.Split('=', 2);
                CalcVarBase target = AppInfo.calculation.getVariable(Str.create(sides[0].Trim()));
                List<(float, CalcVarBase, float)> terms = new List<(float, CalcVarBase, float)>();
                // Each match is an optional sign, then an operand with no plus, minus or
                // whitespace in it: "gold+5 - wood" gives (none, gold), (+, 5) and (-, wood).
                foreach (Match term in Regex.Matches(sides[1], @"([+-]?)\s*([^+\-\s]+)"))
                {
                    string operand = term.Groups[2].Value;
                    bool number = float.TryParse(operand, NumberStyles.Float, CultureInfo.InvariantCulture, out float value);
                    // A term is (sign, variable, number): a numeric operand leaves the variable
                    // null, while any other operand names a variable and keeps the 0 that the
                    // failed TryParse left, so "gold+5" gives (1, gold, 0) and (1, null, 5).
                    terms.Add((term.Groups[1].Value == "-" ? -1 : 1, number ? null : AppInfo.calculation.getVariable(Str.create(operand)), value));
                }

                expressions.add(target, terms);
                variables.Add(target);
            }
        }
    }
}
