using System.Collections.Generic;
using ni.serialization;

namespace ni.game.based
{
    /// <summary>
    /// Makes the objects of one class; the registry finds the fabric by the class name that scene
    /// JSON gives.
    /// </summary>
    public abstract class BaseObjectFabric
    {
        private static readonly Dictionary<string, BaseObjectFabric> myFabrics = new Dictionary<string, BaseObjectFabric>();

        protected abstract string className { get; }

        public abstract BaseObject create(JsonSerializer json, bool notifyCreated);

        public static void register(BaseObjectFabric fabric)
        {
            myFabrics[fabric.className] = fabric;
        }

        /// <summary>
        /// Makes the object that json names in "class".
        /// </summary>
        internal static BaseObject create(JsonSerializer json)
        {
            string name = json.getString("class", "");
            if (!myFabrics.TryGetValue(name, out BaseObjectFabric fabric))
            {
                throw new KeyNotFoundException("No fabric is registered for the class \"" + name + "\"");
            }

            return fabric.create(json, true);
        }

        /// <summary>
        /// The fabric registered for T, else a plain one.
        /// </summary>
        internal static BaseObjectFabric get<T>() where T : BaseObject, new()
        {
            return myFabrics.GetValueOrDefault(typeof(T).Name) ?? new BaseObjectFabric<T>(false, false);
        }
    }

    public class BaseObjectFabric<T> : BaseObjectFabric where T : BaseObject, new()
    {
        private readonly bool mySingleton;
        private readonly bool myHasLayout;
        private T myInstance;

        /// <summary>
        /// A singleton fabric hands out the object it made first again; with a layout, an object made
        /// without JSON reads Layouts/&lt;class&gt; from Resources.
        /// </summary>
        public BaseObjectFabric(bool singleton, bool hasLayout)
        {
            mySingleton = singleton;
            myHasLayout = hasLayout;
        }

        protected override string className => typeof(T).Name;

        public override BaseObject create(JsonSerializer json, bool notifyCreated)
        {
            if (mySingleton && myInstance != null)
            {
                return myInstance;
            }

            if (json == null)
            {
                json = myHasLayout ? JsonSerializer.createFromTextFile("Layouts/", className, true) : new JsonSerializer();
            }

            return myInstance = BaseObject.make<T>(json, notifyCreated);
        }
    }
}
