/*
 * Change-variables action that reads its expression string from a level string and prefixes it
 * with "trader" before parsing. It reports the same type as the base change-variables action.
 */
using ni.game.logic;
using ni.game.logic.actions;
using ni.game.based;
using ni.serialization;
using ni.utils.str;

namespace TweenSetters
{
    public class TraderVariablesAction : ChangeVariablesAction
    {
        private static readonly Str TraderPrefix = Str.create("trader");

        public override ActionBase createInstance()
        {
            return new TraderVariablesAction();
        }

        public override Str getType()
        {
            return SystemStrings.str_changeVariables;
        }

        public override void setCustomVariables(LevelObject level)
        {
            string text = level.getLevelString(myCustomVar).String;
            // An empty level string keeps the existing expressions. Otherwise a string "x" becomes
            // "traderx", and both collections are cleared and rebuilt from it.
            if (!string.IsNullOrEmpty(text))
            {
                text = TraderPrefix.String + text;
                myExpressions.clear();
                myVariables.Clear();
                SerializerHelper.createExpressionsAndVariablesFromString(text, myExpressions, myVariables);
            }
        }
    }
}
