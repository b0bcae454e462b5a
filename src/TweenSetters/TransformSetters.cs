/*
 * Tween setters that each write one float into a single axis of a Transform's local position,
 * rotation or scale. A setter is either built around a target or built empty and bound later, and
 * a tween calls Apply with each value. Apply casts the bound object to Transform, so any other
 * target fails at that point. None of them overrides serialization, so only the type name is
 * saved.
 */
using TweenTools;
using UnityEngine;

namespace TweenSetters
{
    public class PositionXSetter : global::Tweens.TweenSetter
    {
        /// <summary>
        /// Leaves the setter unbound until Bind supplies a target.
        /// </summary>
        public PositionXSetter()
        {
            BoundTarget = null;
        }

        /// <summary>
        /// Takes any object, unlike the other setters, but Apply still needs that object to be a
        /// Transform.
        /// </summary>
        public PositionXSetter(object target)
        {
            BoundTarget = target;
        }

        public override void Apply(object value)
        {
            PositionUtils.setLocalX((Transform) BoundTarget, (float) value);
        }
    }

    public class PositionYSetter : global::Tweens.TweenSetter
    {
        public PositionYSetter()
        {
            BoundTarget = null;
        }

        public PositionYSetter(Transform target)
        {
            BoundTarget = target;
        }

        public override void Apply(object value)
        {
            PositionUtils.setLocalY((Transform) BoundTarget, (float) value);
        }
    }

    public class PositionZSetter : global::Tweens.TweenSetter
    {
        public PositionZSetter()
        {
            BoundTarget = null;
        }

        public PositionZSetter(Transform target)
        {
            BoundTarget = target;
        }

        public override void Apply(object value)
        {
            PositionUtils.setLocalZ((Transform) BoundTarget, (float) value);
        }
    }

    public class RotationXSetter : global::Tweens.TweenSetter
    {
        public RotationXSetter()
        {
            BoundTarget = null;
        }

        public RotationXSetter(Transform target)
        {
            BoundTarget = target;
        }

        public override void Apply(object value)
        {
            var t = (Transform) BoundTarget;
            // Reads the current Euler angles and replaces only x, so y and z keep their values as
            // Unity reports them, in the 0 to 360 range. A value of 90 gives Euler(90, y, z).
            var euler = t.localRotation.eulerAngles;
            t.localRotation = Quaternion.Euler( (float) value, euler.y, euler.z);
        }
    }

    public class RotationYSetter : global::Tweens.TweenSetter
    {
        public RotationYSetter()
        {
            BoundTarget = null;
        }

        public RotationYSetter(Transform target)
        {
            BoundTarget = target;
        }

        public override void Apply(object value)
        {
            var t = (Transform) BoundTarget;
            // Same pattern as RotationXSetter, with y replaced.
            var euler = t.localRotation.eulerAngles;
            t.localRotation = Quaternion.Euler(euler.x, (float) value, euler.z);
        }
    }

    public class RotationZSetter : global::Tweens.TweenSetter
    {
        public RotationZSetter()
        {
            BoundTarget = null;
        }

        public RotationZSetter(Transform target)
        {
            BoundTarget = target;
        }

        public override void Apply(object value)
        {
            var t = (Transform) BoundTarget;
            // Same pattern as RotationXSetter, with z replaced.
            var euler = t.localRotation.eulerAngles;
            t.localRotation = Quaternion.Euler(euler.x, euler.y, (float) value);
        }
    }

    /// <summary>
    /// Like the other setters, has a parameterless constructor, so Activator in ReadTween can
    /// build it; the Y and Z scale setters are the same.
    /// </summary>
    public class ScaleXSetter : global::Tweens.TweenSetter
    {
        public ScaleXSetter()
        {
            BoundTarget = null;
        }

        public ScaleXSetter(Transform target)
        {
            BoundTarget = target;
        }

        /// <summary>
        /// Rebuilds localScale with x replaced, because one component of a Vector3 returned by a
        /// property cannot be assigned in place.
        /// </summary>
        public override void Apply(object value)
        {
            ((Transform) BoundTarget).localScale = new Vector3((float) value, ((Transform) BoundTarget).localScale.y,
                ((Transform) BoundTarget).localScale.z);
        }

        /// <summary>
        /// Returns a delegate bound to a new setter for the target. The target must be a Transform,
        /// or the cast throws.
        /// </summary>
        public static SetterDelegate CreateSetter(object target)
        {
            return new SetterDelegate(new ScaleXSetter((UnityEngine.Transform) target).Apply);
        }
    }

    public class ScaleYSetter : global::Tweens.TweenSetter
    {
        public ScaleYSetter()
        {
            BoundTarget = null;
        }

        public ScaleYSetter(Transform target)
        {
            BoundTarget = target;
        }

        /// <summary>
        /// Same rebuild as ScaleXSetter.Apply, with y replaced.
        /// </summary>
        public override void Apply(object value)
        {
            ((Transform) BoundTarget).localScale = new Vector3(((Transform) BoundTarget).localScale.x, (float) value,
                ((Transform) BoundTarget).localScale.z);
        }

        /// <summary>
        /// Same as ScaleXSetter.CreateSetter, for the y axis.
        /// </summary>
        public static SetterDelegate CreateSetter(object target)
        {
            return new SetterDelegate(new ScaleYSetter((UnityEngine.Transform) target).Apply);
        }
    }

    public class ScaleZSetter : global::Tweens.TweenSetter
    {
        public ScaleZSetter()
        {
            BoundTarget = null;
        }

        public ScaleZSetter(Transform target)
        {
            BoundTarget = target;
        }

        /// <summary>
        /// Same rebuild as ScaleXSetter.Apply, with z replaced.
        /// </summary>
        public override void Apply(object value)
        {
            ((Transform) BoundTarget).localScale = new Vector3(((Transform) BoundTarget).localScale.x, ((Transform) BoundTarget).localScale.y,
                (float) value);
        }

        public static SetterDelegate CreateSetter(object target)
        {
            return new SetterDelegate(new ScaleZSetter((UnityEngine.Transform) target).Apply);
        }
    }
}
