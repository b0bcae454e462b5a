using System.Collections.Generic;
using ni.game.logic.features;
using ni.serialization;
using ni.utils.str;

namespace ni.game.logic
{
    /// <summary>
    /// What a kind of game object is: its role type, its role and its features by name.
    /// </summary>
    public class GameObjectDescriptor
    {
        public static readonly Str componentType = Str.create("gameObjectDescriptor");

        private readonly Str myRoleType;
        private readonly Str myRole;
        private readonly Dictionary<Str, FeatureBase> myFeatures = new Dictionary<Str, FeatureBase>();

        public GameObjectDescriptor(JsonSerializer json)
        {
            myRoleType = json.getStr("roleType");
            myRole = json.getStr("role");
            JsonSerializer.Array features = json.getArray("features");
            for (int i = 0; features != null && i < features.size(); i++)
            {
                myFeatures[features.getItem(i).getStr("name")] = FeatureBase.createFromJson(features.getItem(i));
            }
        }

        public Str getRoleType()
        {
            return myRoleType;
        }

        public Str getRole()
        {
            return myRole;
        }

        /// <summary>
        /// The feature of that name, or null.
        /// </summary>
        public FeatureBase getFeature(Str name)
        {
            return myFeatures.GetValueOrDefault(name);
        }
    }
}
