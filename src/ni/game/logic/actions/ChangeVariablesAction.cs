using System.Collections.Generic;
using d;
using ni.game.based;
using ni.game.logic.features;
using ni.serialization;
using ni.utils.calc;
using ni.utils.str;

namespace ni.game.logic.actions
{
    /// <summary>
    /// Changes the game's variables by its "expressions"; "customVar" names the level string that a
    /// level may change them with.
    /// </summary>
    public class ChangeVariablesAction : ActionBase
    {
        protected Str myCustomVar;
        protected readonly CalcExpressions myExpressions = new CalcExpressions();
        protected readonly List<CalcVarBase> myVariables = new List<CalcVarBase>();

        public override ActionBase createInstance()
        {
            return new ChangeVariablesAction();
        }

        public override Str getType()
        {
            return SystemStrings.str_changeVariables;
        }

        /// <summary>
        /// Reads the expressions, then lets the loaded level change them.
        /// </summary>
        public override void loadFromJson(JsonSerializer json)
        {
            base.loadFromJson(json);
            myCustomVar = json.getStr("customVar");
            SerializerHelper.createExpressionsAndVariablesFromString(json.getString("expressions", ""), myExpressions, myVariables);
            if (LevelObject.getLevelObject() != null)
            {
                setCustomVariables(LevelObject.getLevelObject());
            }
        }

        /// <summary>
        /// The variables the action changes.
        /// </summary>
        public List<CalcVarBase> getVariables()
        {
            return myVariables;
        }

        /// <summary>
        /// A plain action keeps what its JSON says on every level.
        /// </summary>
        public virtual void setCustomVariables(LevelObject level)
        {
        }

        public override void process(FeatureBase feature, Entity entity, CompletionCallback complete)
        {
            base.process(feature, entity, complete);
            if (checkAllConditions(entity))
            {
                myExpressions.execute();
            }

            complete();
        }
    }
}
