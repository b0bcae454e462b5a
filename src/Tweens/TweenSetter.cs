/*
 * Base for tween setters. It holds the bound target and writes its own full type name when
 * serialized, so ReadTween can recreate it. Subclasses supply Apply, which writes each tween
 * value.
 */
using ni.core;
using ni.serialization;

namespace Tweens
{
    public abstract class TweenSetter : ISerializable
    {
        protected object BoundTarget;

        public abstract void Apply(object value);

        public virtual void unSerialize(JsonSerializer json)
        {
        }

        public virtual void serialize(JsonSerializer json)
        {
            json.add("tweenSetterType", base.GetType().FullName);
        }

        public virtual TweenSetter Bind(object target)
        {
            BoundTarget = target;
            return this;
        }
    }
}
