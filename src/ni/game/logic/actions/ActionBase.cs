using System.Collections.Generic;
using d;
using ni.game.based;
using ni.game.logic.features;
using ni.serialization;
using ni.utils.str;

namespace ni.game.logic.actions
{
    /// <summary>
    /// An action of a feature, made from the feature's JSON by the prototype registered for its
    /// "type"; it runs only while its "conditions" on the game's variables hold.
    /// </summary>
    public abstract class ActionBase
    {
        private static readonly Dictionary<Str, ActionBase> myPrototypes = new Dictionary<Str, ActionBase>();
        private readonly List<SubCondition> myConditions = new List<SubCondition>();

        /// <summary>
        /// Actions of the prototype's type are made as its class from now on.
        /// </summary>
        public static void registerAction(ActionBase prototype)
        {
            myPrototypes[prototype.getType()] = prototype;
        }

        public static ActionBase createFromJson(JsonSerializer json)
        {
            ActionBase action = myPrototypes[json.getStr("type")].createInstance();
            action.loadFromJson(json);
            return action;
        }

        public abstract ActionBase createInstance();

        /// <summary>
        /// The type an action is registered under: its class name, unless the class says another.
        /// </summary>
        public virtual Str getType()
        {
            return Str.create(GetType().Name);
        }

        /// <summary>
        /// Reads the conditions, each a variable, an op and a value.
        /// </summary>
        public virtual void loadFromJson(JsonSerializer json)
        {
            JsonSerializer.Array conditions = json.getArray("conditions");
            for (int i = 0; conditions != null && i < conditions.size(); i++)
            {
                JsonSerializer condition = conditions.getItem(i);
                myConditions.Add(new SubCondition(AppInfo.calculation.getVariable(condition.getStr("variable")), condition.getString("op", ">="),
                    condition.getFloat("value", 0)));
            }
        }

        /// <summary>
        /// Runs the action on the entity; the class does its work and then calls complete.
        /// </summary>
        public virtual void process(FeatureBase feature, Entity entity, CompletionCallback complete)
        {
        }

        public bool checkAllConditions(Entity entity)
        {
            return myConditions.TrueForAll(condition => condition.isMet());
        }
    }
}
