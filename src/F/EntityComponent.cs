using System.Collections.Generic;
using ni.utils.str;
using TweenTools;

namespace F
{
    /// <summary>
    /// Keeps an entity's tweens by name, so each is made once and reused.
    /// </summary>
    public class EntityComponent
    {
        public static readonly Str componentType = Str.create("entityComponent");

        private readonly Dictionary<Str, TweenHandle> myTweens = new Dictionary<Str, TweenHandle>();

        /// <summary>
        /// The tween kept under name, or null.
        /// </summary>
        public TweenHandle getTween(Str name)
        {
            return myTweens.GetValueOrDefault(name);
        }

        public void setTween(Str name, TweenHandle tween)
        {
            myTweens[name] = tween;
        }
    }
}
