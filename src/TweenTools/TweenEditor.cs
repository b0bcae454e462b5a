/*
 * Runtime tool for building, playing and saving tweens on a target transform through an
 * immediate-mode GUI. Each OnGUI pass draws the value fields, the setter and ease pickers, and the
 * playback and file buttons. These edit shared duration, start, end, ease and setter fields, and a
 * fresh Tween is built from them whenever one is played, saved or added to the chain. Start must
 * pick the default setter and ease group before the first GUI pass, and Update advances the tween
 * runner each frame.
 */
using TweenTools;
using Tweens;
using TweenSetters;
using ni.serialization;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using ni.utils.math;
using ni.tween.ease;
using UnityEngine;

namespace TweenTools
{
    public class TweenEditor : MonoBehaviour
    {
        #region Dependecies
        /// <summary>
        /// Delegate type for making a setter from a target; it matches the static CreateSetter
        /// methods on the scale setters.
        /// </summary>
        public delegate SetterDelegate SetterFactory(object p0);
        #endregion
        protected string TweenName = "Test";
        protected float Duration = 2.0f;
        protected float StartValue = -10;
        protected float EndValue = 10;
        /// <summary>
        /// The current setter delegate. Choosing an axis in the setter panels binds it to
        /// TargetTransform, and loading a single tween replaces it with that tween's setter.
        /// </summary>
        SetterDelegate setter;
        private Type selectedEaseGroup;
        EaseDelegate ease = new EaseDelegate(w.A);
        private String actionGroup = "position";
        public Transform TargetTransform;
        /// <summary>
        /// Tweens collected for chain playback. Play and Save wrap them in a new TweenChain each
        /// time.
        /// </summary>
        private List<TweenHandle> chain = new List<TweenHandle>();
        /// <summary>
        /// The tween Play started last, kept so ResetTarget can stop it.
        /// </summary>
        private TweenHandle currentTween;
        /// <summary>
        /// Text last shown in each value field, kept while a number is partly typed.
        /// </summary>
        private Dictionary<string, string> typedTexts = new Dictionary<string, string>();

        private void Start()
        {
            Init();
        }

        private void OnGUI()
        {
            DrawAllPanels();
        }

        private void Update()
        {
            UpdateTweens();
        }

        private void Init()
        {
            setter = new SetterDelegate(new global::TweenSetters.PositionXSetter(TargetTransform).Apply);
            // Needs at least one ease type in the registry.
            selectedEaseGroup = EaseRegistry.EaseTypes[0];
        }

        protected virtual void DrawAllPanels()
        {
            DrawValueFields();
            DrawSetterPanels();
            DrawEasePanels();
            DrawPlaybackButtons();
            DrawSaveLoadButtons();
        }

        private void DrawSaveLoadButtons()
        {
            if (GUILayout.Button("Save Tween"))
            {
                TweenSerializer.SaveTween(new global::Tweens.Tween(Duration, StartValue, EndValue, ease, setter, false), TweenName);
            }
            // The button is drawn on every pass, but saving happens only when the chain is
            // non-empty.
            if (GUILayout.Button("Save chain") && chain.Count > 0)
            {
                TweenSerializer.SaveTween(new global::Tweens.TweenChain(chain.ToArray(), false), TweenName);
            }
            if (GUILayout.Button("Load File"))
            {
                // The typed name goes through ResourceNames.forTypedName before being joined onto
                // "Tweens/", while SaveTween writes the raw name under Assets/Resources/Tweens.
                TweenHandle loaded = TweenSerializer.LoadTween("Tweens/" + global::a.ResourceNames.forTypedName(TweenName), TargetTransform);
                // A loaded single tween overwrites every edit field, including the setter. A
                // loaded chain replaces the chain list.
                if (loaded is global::Tweens.Tween tween) { Duration = tween.getDuration(); StartValue = tween.getStartValue(); EndValue = tween.getFinishValue(); ease = tween.getEase(); setter = tween.getSetter(); return; }
                if (loaded is global::Tweens.TweenChain loadedChain) { chain = loadedChain.getTweens(); }
            }
        }
        private void DrawPlaybackButtons()
        {
            if (GUILayout.Button("play current tween"))
            {
                Play(new global::Tweens.Tween(Duration, StartValue, EndValue, ease, setter, false));
            }
            if (GUILayout.Button("add current to chain"))
            {
                // Each click adds a new Tween, so later edits to the fields do not change entries
                // already in the chain.
                chain.Add(new global::Tweens.Tween(Duration, StartValue, EndValue, ease, setter, false));
            }
            if (GUILayout.Button("load name to chain"))
            {
                // A file of unknown class loads as null, which is not added to the chain.
                TweenHandle loaded = TweenSerializer.LoadTween("Tweens/" + global::a.ResourceNames.forTypedName(TweenName), TargetTransform);
                if (loaded != null) { chain.Add(loaded); }
            }
            if (GUILayout.Button("play chain") && chain.Count > 0)
            {
                Play(new global::Tweens.TweenChain(chain.ToArray(), false));
            }
            if (GUILayout.Button("clear chain"))
            {
                chain.Clear();
                // Clearing also stops any running tween and resets the target.
                ResetTarget();
            }
        }

        public virtual void UpdateTweens()
        {
            // Runs GameServices.readDeltaTime before the runner steps, so keep this order.
            GameServices.readDeltaTime();
            TweenRunner.update();
        }

        /// <summary>
        /// Stops the running tween and returns the target to position (-10, -4, 0), unit scale and
        /// a white _Color on its shared material. The target needs a Renderer.
        /// </summary>
        private void ResetTarget()
        {
            if (currentTween != null)
            {
                TweenRunner.stop(currentTween);
                currentTween = null;
            }
            TargetTransform.position = new Vector3(-10, -4, 0);
            TargetTransform.localScale = new Vector3(1, 1, 1);
            TargetTransform.GetComponent<Renderer>().sharedMaterial.SetColor("_Color", Color.white);
        }

        private void PlayCurrentTween()
        {
            Play(new global::Tweens.Tween(Duration, StartValue, EndValue, ease, setter, false));
        }

        private void Play(TweenHandle tween)
        {
            // Resetting first stops the previous tween, so only one tween runs at a time and each
            // playback starts from the same pose.
            ResetTarget();
            currentTween = tween;
            // Resets the target again when the tween finishes.
            currentTween.addFinishCallback(new StateCallback(ResetTarget));
            TweenRunner.start(currentTween);
        }

        private void DrawValueFields()
        {
            // The chain length is drawn in a separate area at x 125, outside the vertical layout
            // of the fields below it.
            GUILayout.BeginArea(new Rect(125, 0, 100, Screen.height));
            GUILayout.Label("Current Chain Length: " + chain.Count.ToString());
            GUILayout.EndArea();
            GUILayout.Label("Name: ");
            // Names longer than 25 characters cannot be typed.
            TweenName = GUILayout.TextField(TweenName, 25);

            GUILayout.Label("duration: ");
            // Each frame the text is parsed back into a float, so an invalid entry is replaced by
            // whatever ParseToFloat returns for it; a partly typed number stays.
            Duration = ValueField("duration", Duration);
            GUILayout.Label("startValue: ");
            StartValue = ValueField("startValue", StartValue);
            GUILayout.Label("endValue: ");
            EndValue = ValueField("endValue", EndValue);
        }

        private float ValueField(string key, float value)
        {
            // Falls back to the value's own text when the field has no stored entry.
            string text = typedTexts.GetValueOrDefault(key, value.ToString());
            // A partly typed number reads as the value once a digit is added: "2." as "2.0", "-" as
            // "-0".
            bool typing = float.TryParse(text + "0", NumberStyles.Float, CultureInfo.InvariantCulture, out float typed) && typed == value;
            // Keeps the typed text only while it still reads as the current value. Once the value
            // changes elsewhere, such as on a load, the field shows the value's text instead.
            // Typing "2." with a value of 2 keeps "2.", while a loaded value of 5 replaces it with
            // "5".
            typedTexts[key] = GUILayout.TextField(typing ? text : value.ToString(), 25);
            // The stored text is parsed, not the value, so the result follows exactly what is in
            // the field.
            return NIMathUtils.ParseToFloat(typedTexts[key]);
        }
        private void DrawEasePanels()
        {
            // Ease groups and their functions fill two 100-wide columns at 250 and 125 from the
            // right edge. The setter groups and axes sit at 500 and 375.
            GUILayout.BeginArea(new Rect(Screen.width - 250, 0, 100, Screen.height));
            GUILayout.Label("Ease Groups");
            foreach (Type type in EaseRegistry.EaseTypes)
            {
                if (GUILayout.Button(type.Name))
                {
                    selectedEaseGroup = type;
                }
            }
            GUILayout.EndArea();
            GUILayout.BeginArea(new Rect(Screen.width - 125, 0, 100, Screen.height));
            GUILayout.Label("Ease Types");
            GUILayout.Label(selectedEaseGroup.Name);
            // GetMethods lists public methods, inherited ones included, and only the static ones
            // get a button. Delegate.CreateDelegate throws if the chosen method does not match
            // EaseDelegate's signature.
            foreach (MethodInfo method in selectedEaseGroup.GetMethods())
            {
                if (method.IsStatic)
                {
                    if (GUILayout.Button(method.Name))
                    {
                        ease = (EaseDelegate)Delegate.CreateDelegate(typeof(EaseDelegate), method);
                        // Choosing an ease plays the current tween at once as a preview.
                        PlayCurrentTween();
                    }
                }
            }
            GUILayout.EndArea();
        }
        private void DrawSetterPanels()
        {
            GUILayout.BeginArea(new Rect(Screen.width - 500, 0, 100, Screen.height));
            GUILayout.Label("Tween Action Group");
            if (GUILayout.Button("position"))
            {
                actionGroup = "position";
            }
            if (GUILayout.Button("rotation"))
            {
                actionGroup = "rotation";
            }
            if (GUILayout.Button("scale"))
            {
                actionGroup = "scale";
            }
            GUILayout.EndArea();
            GUILayout.BeginArea(new Rect(Screen.width - 375, 0, 100, Screen.height));
            // Only the buttons of the chosen group are drawn, and each one makes a new setter
            // bound to TargetTransform.
            switch (actionGroup)
            {
                case "position":
                    if (GUILayout.Button("set X position"))
                    {
                        setter = new SetterDelegate(new global::TweenSetters.PositionXSetter(TargetTransform).Apply);
                    }
                    if (GUILayout.Button("set Y position"))
                    {
                        setter = new SetterDelegate(new global::TweenSetters.PositionYSetter(TargetTransform).Apply);
                    }
                    if (GUILayout.Button("set Z position"))
                    {
                        setter = new SetterDelegate(new global::TweenSetters.PositionZSetter(TargetTransform).Apply);
                    }

                    break;
                case "rotation":
                    if (GUILayout.Button("set X rotation"))
                    {
                        setter = new SetterDelegate(new global::TweenSetters.RotationXSetter(TargetTransform).Apply);
                    }
                    if (GUILayout.Button("set Y rotation"))
                    {
                        setter = new SetterDelegate(new global::TweenSetters.RotationYSetter(TargetTransform).Apply);
                    }
                    if (GUILayout.Button("set Z rotation"))
                    {
                        setter = new SetterDelegate(new global::TweenSetters.RotationZSetter(TargetTransform).Apply);
                    }

                    break;
                case "scale":
                    if (GUILayout.Button("set X scale"))
                    {
                        setter = new SetterDelegate(new global::TweenSetters.ScaleXSetter(TargetTransform).Apply);
                    }
                    if (GUILayout.Button("set Y scale"))
                    {
                        setter = new SetterDelegate(new global::TweenSetters.ScaleYSetter(TargetTransform).Apply);
                    }
                    if (GUILayout.Button("set Z scale"))
                    {
                        setter = new SetterDelegate(new global::TweenSetters.ScaleZSetter(TargetTransform).Apply);
                    }

                    break;
            }

            GUILayout.EndArea();
        }
    }
}
