using System.Collections.Generic;
using d;
using ni.game.logic;
using ni.utils.str;

namespace ni.utils
{
    /// <summary>
    /// Reads an entity's blackboard (its named values) and descriptor, which it holds as components.
    /// </summary>
    public static class EntityUtils
    {
        public static readonly Str str_blackboard = Str.create("blackboard");

        public static object getObjectFromBlackboard(Entity entity, Str key)
        {
            return entity.getComponent<Dictionary<Str, object>>(str_blackboard)[key];
        }

        public static GameObjectDescriptor getGameObjectDescriptor(Entity entity)
        {
            return entity.getComponent<GameObjectDescriptor>(GameObjectDescriptor.componentType);
        }

        /// <summary>
        /// The entity's role, or null without a descriptor.
        /// </summary>
        public static Str getRole(Entity entity)
        {
            return getGameObjectDescriptor(entity)?.getRole();
        }
    }
}
