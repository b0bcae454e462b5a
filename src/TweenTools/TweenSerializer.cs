/*
 * Saves tweens and tween chains as JSON text and rebuilds them bound to a given target. Each
 * object carries a "class" of Tween or TweenChain. A tween stores its duration, its start and
 * finish values, its ease as a class and method name, and whatever its setter writes, starting
 * with the setter's full type name. Chains nest their children under "children" and recurse
 * through the same functions.
 */
using System;
using System.Collections.Generic;
using ni.serialization;

namespace TweenTools
{
    public static class TweenSerializer
    {
        public static TweenHandle LoadTween(string path, object target, bool reusable = false)
        {
            return Deserialize(JsonSerializer.createFromTextFile(null, path, true), target, reusable);
        }

        public static void SaveTween(TweenHandle tween, string name)
        {
            JsonSerializer json = new JsonSerializer();
            Serialize(json, tween);
            global::a.TextFile file = new global::a.TextFile("Assets/Resources/Tweens/" + name + ".txt");
            file.write(json.serialize());
        }

        private static TweenHandle Deserialize(JsonSerializer json, object target, bool reusable)
        {
            switch (json.getString("class", ""))
            {
                case "Tween":
                    return ReadTween(json, target, reusable);
                case "TweenChain":
                    return ReadChain(json, target, reusable);
            }

            // Any other class, or a missing one, gives null.
            return null;
        }

        private static global::Tweens.Tween ReadTween(JsonSerializer json, object target, bool reusable)
        {
            float duration = json.getFloat("duration", 0);
            float startValue = json.getFloat("startValue", 0);
            float finishValue = json.getFloat("finishValue", 0);
            // The ease class must be in EaseRegistry.EaseTypes and have a method with the saved
            // name. Otherwise the lookup yields null and building the delegate fails.
            EaseDelegate ease = (EaseDelegate) Delegate.CreateDelegate(typeof(EaseDelegate), EaseRegistry.EaseTypes.Find(type => type.Name.Equals(json.getString("tweenEaseType", ""))).GetMethod(json.getString("tweenEaseFunction", "")));

            // The setter type comes from its full name and needs a public parameterless
            // constructor, which every setter has.
            global::Tweens.TweenSetter setter = (global::Tweens.TweenSetter) Activator.CreateInstance(Type.GetType(json.getString("tweenSetterType", "")));
            // Binding comes before unSerialize so a setter can combine saved data with the bound
            // target, as MaterialColorSetter does with its start colour.
            setter.Bind(target);
            setter.unSerialize(json);

            return new global::Tweens.Tween(duration, startValue, finishValue, ease, new SetterDelegate(setter.Apply), reusable);
        }


        private static global::Tweens.TweenChain ReadChain(JsonSerializer json, object target, bool reusable)
        {
            global::Tweens.TweenChain tweenChain = new global::Tweens.TweenChain(false);
            JsonSerializer.Array children = json.getArray("children");
            // A chain saved empty has no children array and loads as an empty chain.
            if (children != null)
            {
                for (int index = 0; index < children.size(); index++)
                {
                    JsonSerializer child = children.getItem(index);
                    // Every child gets the same target and the same reusable flag.
                    tweenChain.add(Deserialize(child, target, reusable));
                }
            }

            return tweenChain;
        }

        private static void Serialize(JsonSerializer json, TweenHandle tween)
        {
            if (tween is global::Tweens.Tween)
            {
                json.add("class", "Tween");
                Serialize(json, tween as global::Tweens.Tween);
            }
            else if (tween is global::Tweens.TweenChain)
            {
                json.add("class", "TweenChain");
                Serialize(json, tween as global::Tweens.TweenChain);
            }
        }

        private static void Serialize(JsonSerializer json, global::Tweens.Tween tween)
        {
            json.add("duration", tween.getDuration());
            json.add("startValue", tween.getStartValue());
            json.add("finishValue", tween.getFinishValue());
            ((global::Tweens.TweenSetter) tween.getSetter().Target).serialize(json);

            // ReflectedType.Name is the class name that ReadTween matches against EaseRegistry.
            json.add("tweenEaseType", tween.getEase().Method.ReflectedType.Name);
            json.add("tweenEaseFunction", tween.getEase().Method.Name);
        }

        private static void Serialize(JsonSerializer json, global::Tweens.TweenChain tweenChain)
        {
            List<TweenHandle> tweens = tweenChain.getTweens();
            if (tweens.Count > 0)
            {
                JsonSerializer.Array children = json.addArray("children");
                foreach (TweenHandle child in tweens)
                {
                    Serialize(children.addItem(), child);
                }
            }
        }
    }
}
