using System.Collections.Generic;
using b;
using ni.serialization;
using UnityEngine;

namespace ni.game.based
{
    /// <summary>
    /// A scene object on its own GameObject, made from scene JSON ("class", "name", its fields and
    /// "children") through the fabric registered for its class.
    /// </summary>
    public class BaseObject : MonoBehaviour
    {
        private readonly List<BaseObject> myChildren = new List<BaseObject>();
        private readonly List<HookHandler> myDestroyHandlers = new List<HookHandler>();
        private BaseObject myParent;

        /// <summary>
        /// Makes a T through the fabric registered for its class, from json, or from its layout or
        /// empty when json is null.
        /// </summary>
        public static T createObject<T>(JsonSerializer json = null, bool notifyCreated = true) where T : BaseObject, new()
        {
            return (T) BaseObjectFabric.get<T>().create(json, notifyCreated);
        }

        internal static T make<T>(JsonSerializer json, bool notifyCreated) where T : BaseObject, new()
        {
            T created = new GameObject(typeof(T).Name).AddComponent<T>();
            created._unSerializeImpl(json, notifyCreated);
            return created;
        }

        /// <summary>
        /// Called once the object and its children are loaded.
        /// </summary>
        protected virtual void onCreated()
        {
        }

        public virtual void serialize(JsonSerializer json)
        {
            json.add("class", GetType().Name);
            json.add("name", name);
            if (myChildren.Count > 0)
            {
                JsonSerializer.Array children = json.addArray("children");
                myChildren.ForEach(child => child.serialize(children.addItem()));
            }
        }

        /// <summary>
        /// Reads the name and makes the children, then calls onCreated when notifyCreated.
        /// </summary>
        protected virtual void _unSerializeImpl(JsonSerializer json, bool notifyCreated)
        {
            name = json.getString("name", name);
            JsonSerializer.Array children = json.getArray("children");
            for (int i = 0; children != null && i < children.size(); i++)
            {
                addChild(BaseObjectFabric.create(children.getItem(i)));
            }

            if (notifyCreated)
            {
                onCreated();
            }
        }

        public void addChild(BaseObject child)
        {
            child.transform.parent = transform;
            child.myParent = this;
            myChildren.Add(child);
        }

        /// <summary>
        /// The first descendant of that name, searched depth first; null when none is a T.
        /// </summary>
        public T getChildByName<T>(string childName) where T : BaseObject
        {
            foreach (BaseObject child in myChildren)
            {
                T found = child.name == childName ? child as T : child.getChildByName<T>(childName);
                if (found != null)
                {
                    return found;
                }
            }

            return null;
        }

        public void setActive(bool active)
        {
            gameObject.SetActive(active);
        }

        /// <summary>
        /// Calls the destroy handlers, destroys the children, and takes the object out of the scene.
        /// </summary>
        public void destroy()
        {
            myDestroyHandlers.ForEach(handler => handler());
            new List<BaseObject>(myChildren).ForEach(child => child.destroy());
            myParent?.myChildren.Remove(this);
            Destroy(gameObject);
        }

        /// <summary>
        /// The handler runs when the object is destroyed; owner is who added it, and may be null.
        /// </summary>
        public void addDestroyHandler(HookHandler handler, object owner)
        {
            myDestroyHandlers.Add(handler);
        }

        /// <summary>
        /// Searches the whole scene for an active object of that name.
        /// </summary>
        public static Transform _findChildByNameDeep(string objectName)
        {
            return GameObject.Find(objectName)?.transform;
        }
    }
}
