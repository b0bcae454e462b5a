/*
 * Static registry of nine transform setter types and of the ease types found by reflection in the
 * running assembly. The editor and the serializer look up ease groups here by class name.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using ni.core;
using ni.utils.str;
using UnityEngine;

namespace TweenTools
{
    public static class EaseRegistry
    {
        public static readonly Str EaseNamespace = Str.create("ni.tween.ease");

        /// <summary>
        /// Not readonly, so the list can be replaced; the material colour setter is not among the
        /// defaults.
        /// </summary>
        public static List<Type> SetterTypes = fillListByDefault();
        /// <summary>
        /// Collected once, on first use of the class. Types in sub-namespaces do not match, because
        /// the comparison is exact and ordinal.
        /// </summary>
        public static readonly List<Type> EaseTypes = CollectTypes( EaseNamespace );

        private static List<Type> CollectTypes(Str namespaceName)
        {
            Type[] allTypes = Assembly.GetExecutingAssembly().GetTypes();
            List<Type> result = new List<Type>();
            foreach (Type type in allTypes)
            {
                if (string.Equals(type.Namespace, namespaceName.String, StringComparison.Ordinal))
                {
                    result.Add(type);
                }
            }

            return result;
        }

        public static Type FindEaseType(string name)
        {
            // Returns null when no type has exactly that name.
            return EaseTypes.Find(type => type.Name.Equals(name));
        }

        public static UnityEngine.Color LerpColor( UnityEngine.Color start, UnityEngine.Color delta, float progress )
        {
            // Each channel is start plus delta times progress, with no clamping. Start red 0.2,
            // delta 0.6 and progress 0.5 give 0.5.
            return new Color( start.r + delta.r * progress, start.g + delta.g * progress, start.b + delta.b * progress, start.a + delta.a * progress );
        }

        private static List<Type> fillListByDefault()
        {
            return new List<Type>()
            {
                typeof(global::TweenSetters.PositionXSetter),
                typeof(global::TweenSetters.PositionYSetter),
                typeof(global::TweenSetters.PositionZSetter),
                typeof(global::TweenSetters.RotationXSetter),
                typeof(global::TweenSetters.RotationYSetter),
                typeof(global::TweenSetters.RotationZSetter),
                typeof(global::TweenSetters.ScaleXSetter),
                typeof(global::TweenSetters.ScaleYSetter),
                typeof(global::TweenSetters.ScaleZSetter),
            };
        }
    }
}
