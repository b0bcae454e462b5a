/*
 * Tween setter that blends a material's _Color from the colour it had when bound toward a target
 * colour. Only the target colour is saved, so loading rebinds the setter and recomputes the
 * change.
 */
using System;
using ni.serialization;
using TweenTools;
using UnityEngine;

namespace TweenSetters
{
    public class MaterialColorSetter : global::Tweens.TweenSetter
    {
        private Color startColor;
        /// <summary>
        /// targetColor minus startColor; Apply adds this delta, scaled by progress, to startColor.
        /// </summary>
        private Color colorDelta;
        private Color targetColor;

        public override void serialize(JsonSerializer json)
        {
            base.serialize(json);
            // The colour is stored as a decimal number string of an integer made by
            // PositionUtils.packColor.
            json.add("targetColor", PositionUtils.packColor(targetColor).ToString());
        }

        public override void unSerialize(JsonSerializer json)
        {
            base.unSerialize(json);
            // Uses the startColor set by Bind, so Bind must run before this method; ReadTween
            // calls it first.
            targetColor = PositionUtils.unpackColor(Convert.ToUInt32(json.getString("targetColor", ""), 10));
            colorDelta = targetColor - startColor;
        }

        public override global::Tweens.TweenSetter Bind(object target)
        {
            // Game objects, transforms and renderers all resolve to the renderer's shared
            // material. Any other target type leaves BoundTarget as it was.
            if (target is Material)
            {
                BoundTarget = target;
            }
            else if (target is GameObject)
            {
                BoundTarget = ((GameObject) target).GetComponent<Renderer>().sharedMaterial;
            }
            else if (target is Transform)
            {
                BoundTarget = ((Transform) target).GetComponent<Renderer>().sharedMaterial;
            }
            else if (target is Renderer)
            {
                BoundTarget = ((Renderer) target).sharedMaterial;
            }

            startColor = (BoundTarget as Material).GetColor("_Color");
            return this;
        }

        public MaterialColorSetter()
        {
        }

        public MaterialColorSetter(object target)
        {
            Bind(target);
            // With no colour given, the target equals the start, so the delta is zero and Apply
            // keeps the colour unchanged.
            targetColor = startColor;
            colorDelta = targetColor - startColor;
        }

        public MaterialColorSetter(object target, Color color)
        {
            Bind(target);
            targetColor = color;
            colorDelta = targetColor - startColor;
        }

        /// <summary>
        /// For example, progress 0.5 from black to white gives mid grey.
        /// </summary>
        public override void Apply(object value)
        {
            (BoundTarget as Material).SetColor("_Color", EaseRegistry.LerpColor(startColor, colorDelta, (float) value));
        }
    }
}
