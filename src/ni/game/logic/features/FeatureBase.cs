using System.Collections.Generic;
using d;
using ni.game.logic.actions;
using ni.serialization;
using ni.utils.str;

namespace ni.game.logic.features
{
    /// <summary>
    /// A feature of a game object: the actions it runs, one after another.
    /// </summary>
    public class FeatureBase
    {
        private readonly List<ActionBase> myActions = new List<ActionBase>();

        /// <summary>
        /// Makes the feature that json describes, an ActorWorkFeature when its "class" says so.
        /// </summary>
        public static FeatureBase createFromJson(JsonSerializer json)
        {
            FeatureBase feature = json.getString("class", "") == "ActorWorkFeature" ? new ActorWorkFeature() : new FeatureBase();
            feature.loadFromJson(json);
            return feature;
        }

        protected virtual void loadFromJson(JsonSerializer json)
        {
            JsonSerializer.Array actions = json.getArray("actions");
            for (int i = 0; actions != null && i < actions.size(); i++)
            {
                myActions.Add(ActionBase.createFromJson(actions.getItem(i)));
            }
        }

        public List<ActionBase> getActionsByType(Str type)
        {
            return myActions.FindAll(action => action.getType() == type);
        }

        /// <summary>
        /// Runs the actions in order on the entity, each after the one before completes.
        /// </summary>
        public void process(Entity entity, CompletionCallback done)
        {
            processFrom(0, entity, done);
        }

        private void processFrom(int index, Entity entity, CompletionCallback done)
        {
            if (index == myActions.Count)
            {
                done();
            }
            else
            {
                myActions[index].process(this, entity, () => processFrom(index + 1, entity, done));
            }
        }
    }

    /// <summary>
    /// An actor's work, with the feature it runs when it returns to its base ("returnedToBase").
    /// </summary>
    public class ActorWorkFeature : FeatureBase
    {
        private FeatureBase myReturnedToBaseFeature;

        protected override void loadFromJson(JsonSerializer json)
        {
            base.loadFromJson(json);
            JsonSerializer returnedToBase = json.getObject("returnedToBase");
            myReturnedToBaseFeature = returnedToBase == null ? null : createFromJson(returnedToBase);
        }

        public FeatureBase getReturnedToBaseFeature()
        {
            return myReturnedToBaseFeature;
        }
    }
}
