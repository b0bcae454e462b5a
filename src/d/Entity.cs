using System.Collections.Generic;
using ni.utils.str;

namespace d
{
    /// <summary>
    /// A game entity: the components it is made of, by component type.
    /// </summary>
    public class Entity
    {
        private readonly Dictionary<Str, object> myComponents = new Dictionary<Str, object>();

        public void addComponent(Str componentType, object component)
        {
            myComponents[componentType] = component;
        }

        /// <summary>
        /// The component of that type, or null.
        /// </summary>
        public T getComponent<T>(Str componentType) where T : class
        {
            return myComponents.GetValueOrDefault(componentType) as T;
        }
    }
}
