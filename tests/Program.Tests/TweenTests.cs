/*
 * Checks tween setters, the material colour setter, saving and loading tweens, the ease registry
 * and the TweenEditor. Each test gets a fresh "Target" object with a Standard material. The editor
 * tests go through Host: they click and type by label and read shown text. Every helper action is
 * followed by a 0.5 s frame so the editor sees it before the next step. Timings follow from those
 * frames, for example three helper frames add 1.5 s.
 */
using System;
using System.IO;
using ni.serialization;
using ni.tween.ease;
using Tweens;
using TweenSetters;
using TweenTools;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Program.Tests
{
    public class TweenTests
    {
        private readonly GameObject myTarget;

        public TweenTests()
        {
            Host.Clear();
            myTarget = new GameObject("Target");
            myTarget.AddComponent<Renderer>().sharedMaterial = new Material(Shader.Find("Standard"));
        }

        /// <summary>
        /// Axis indices run from 0 to 8: position x, y and z, then rotation x, y and z, then scale
        /// x, y and z. Each setter must change only its own slot to 50.
        /// </summary>
        [Theory]
        [InlineData(typeof(PositionXSetter), 0)]
        [InlineData(typeof(PositionYSetter), 1)]
        [InlineData(typeof(PositionZSetter), 2)]
        [InlineData(typeof(RotationXSetter), 3)]
        [InlineData(typeof(RotationYSetter), 4)]
        [InlineData(typeof(RotationZSetter), 5)]
        [InlineData(typeof(ScaleXSetter), 6)]
        [InlineData(typeof(ScaleYSetter), 7)]
        [InlineData(typeof(ScaleZSetter), 8)]
        public void eachSetterWritesOnlyItsOwnAxis(Type setterType, int axis)
        {
            Transform t = myTarget.transform;
            t.localPosition = new Vector3(1, 2, 3);
            t.localRotation = Quaternion.Euler(10, 20, 30);
            t.localScale = new Vector3(4, 5, 6);
            ((TweenSetter) Activator.CreateInstance(setterType)).Bind(t).Apply(50f);
            float[] expected = { 1, 2, 3, 10, 20, 30, 4, 5, 6 };
            expected[axis] = 50;
            Vector3 e = t.localRotation.eulerAngles;
            Assert.Equal(expected, new[] { t.localPosition.x, t.localPosition.y, t.localPosition.z, e.x, e.y, e.z, t.localScale.x, t.localScale.y, t.localScale.z });
        }

        [Fact]
        public void materialColorMovesFromItsBindColourAndKeepsItsTargetThroughJson()
        {
            Material material = myTarget.GetComponent<Renderer>().sharedMaterial;
            material.SetColor("_Color", new Color(0.2f, 0.2f, 0.2f, 1));
            // The setter starts from grey (0.2, 0.2, 0.2, 1) and moves towards (1, 0.6, 0.2, 0).
            // Half way gives r = 0.2 + 0.5 * 0.8 = 0.6, g = 0.4, b = 0.2 and a = 1 - 0.5 = 0.5.
            MaterialColorSetter setter = new MaterialColorSetter(myTarget, new Color(1, 0.6f, 0.2f, 0));
            setter.Apply(0.5f);
            assertColor(new Color(0.6f, 0.4f, 0.2f, 0.5f), material.GetColor("_Color"));

            JsonSerializer json = new JsonSerializer();
            setter.serialize(json);
            // A setter made with the default constructor and bound only to the transform takes its
            // target colour from the JSON, so Apply(1) reaches the target exactly.
            TweenSetter loaded = new MaterialColorSetter().Bind(myTarget.transform);
            loaded.unSerialize(json);
            loaded.Apply(1f);
            assertColor(new Color(1, 0.6f, 0.2f, 0), material.GetColor("_Color"));
        }

        [Fact]
        public void editorPlaysTheTypedTweenOnTheChosenSetterThenSnapsBack()
        {
            startEditor();
            // Typing text that is not a number leaves the duration field at "0".
            type("duration: ", "abc");
            Host.Frame(0.5f);
            Assert.Equal("0", field("duration: "));
            type("duration: ", "2");
            type("startValue: ", "0");
            type("endValue: ", "4");
            // Picks the X scale setter and the ease w.A. Half a second into a 2 s tween is a
            // quarter of the way, so the scale is w.A(0.25) * 4.
            click("scale");
            click("set X scale");
            click("w");
            click("A");
            Host.Frame(0.5f);
            Assert.Equal(w.A(0.25f) * 4, myTarget.transform.localScale.x, 4);
            // Playing restarts the tween. 0.5 s then gives the quarter point again, and two more
            // frames, 1.5 s in total, give w.A(0.75) * 4.
            click("play current tween");
            Host.Frame(0.5f);
            Assert.Equal(w.A(0.25f) * 4, myTarget.transform.localScale.x, 4);
            frames(2);
            Assert.Equal(w.A(0.75f) * 4, myTarget.transform.localScale.x, 4);
            // At 2 s the tween has ended, and the target snaps back to scale 1 and position (-10,
            // -4, 0).
            Host.Frame(0.5f);
            Assert.Equal(new Vector3(1, 1, 1), myTarget.transform.localScale);
            Assert.Equal(new Vector3(-10, -4, 0), myTarget.transform.position);
        }

        [Fact]
        public void editorChainRunsTweensOneAfterAnotherUntilCleared()
        {
            startEditor();
            // The first link keeps the editor's default values and a duration of 1. The second
            // goes from 20 to 30, still with a duration of 1.
            type("duration: ", "1");
            click("add current to chain");
            type("startValue: ", "20");
            type("endValue: ", "30");
            click("add current to chain");
            click("play chain");
            // After 1 s the first link has ended at x = 10. Half a second later the second link is
            // half way, at 20 + 10 * w.A(0.5).
            frames(2);
            Assert.Equal(10, myTarget.transform.position.x);
            Host.Frame(0.5f);
            Assert.Equal(20 + 10 * w.A(0.5f), myTarget.transform.position.x, 4);
            // Clearing the chain stops it and returns x to -10, and playing the empty chain then
            // leaves x there.
            click("clear chain");
            frames(3);
            Assert.Equal(-10, myTarget.transform.position.x);
            click("play chain");
            frames(3);
            Assert.Equal(-10, myTarget.transform.position.x);
        }

        [Fact]
        public void savedTweenLoadsBackIntoTheEditorFields()
        {
            startEditor();
            type("Name: ", "EditorSave");
            type("duration: ", "3");
            // The file is saved under the typed name, so loading it after typing 7 puts the saved
            // duration of 3 back in the field.
            click("Save Tween");
            Assert.True(File.Exists("Assets/Resources/Tweens/EditorSave.txt"));
            type("duration: ", "7");
            click("Load File");
            Host.Frame(0.5f);
            Assert.Equal("3", field("duration: "));
        }

        [Fact]
        public void nestedChainsScaleSettersAndTheDefaultEaseLoadBack()
        {
            Transform t = myTarget.transform;
            TweenChain inner = new TweenChain(false);
            inner.add(new Tween(1, 0, 2, new EaseDelegate(w.A), new SetterDelegate(new ScaleYSetter(t).Apply), false));
            // The outer chain holds a position Z tween (duration 2, 1 to 3, Quad.In) followed by
            // an inner chain that holds a scale Y tween eased by w.A.
            TweenSerializer.SaveTween(new TweenChain(new TweenHandle[] { new Tween(2, 1, 3, new EaseDelegate(Quad.In), new SetterDelegate(new PositionZSetter(t).Apply), false), inner }, false), "Nested");

            // The path is given relative to Assets/Resources and without an extension, and the
            // loaded setters are bound to t.
            TweenChain loaded = (TweenChain) TweenSerializer.LoadTween("Tweens/Nested", t);
            Assert.Equal(2, loaded.getTweens().Count);
            Assert.Equal(new[] { 2f, 1f, 3f }, new[] { ((Tween) loaded.getTweens()[0]).getDuration(), ((Tween) loaded.getTweens()[0]).getStartValue(), ((Tween) loaded.getTweens()[0]).getFinishValue() });
            Tween scale = (Tween) ((TweenChain) loaded.getTweens()[1]).getTweens()[0];
            // The ease must load back as the same method, and the setter must write to t's y
            // scale.
            Assert.Equal(typeof(w).GetMethod("A"), scale.getEase().Method);
            scale.getSetter()(1.5f);
            Assert.Equal(1.5f, t.localScale.y);
        }

        [Fact]
        public void aFileOfUnknownClassLoadsAsNullAndIsNotAddedToTheChain()
        {
            // A file whose class is not recognised loads as null, and the editor's "load name to
            // chain" then adds nothing.
            new global::a.TextFile("Assets/Resources/Tweens/Unknown.txt").write("{\"class\": \"Spline\"}");
            Assert.Null(TweenSerializer.LoadTween("Tweens/Unknown", myTarget.transform));
            startEditor();
            type("Name: ", "Unknown");
            click("load name to chain");
            Host.Frame(0.5f);
            Assert.Contains("Current Chain Length: 0", Host.shown);
        }

        [Fact]
        public void editorListsTheEaseGroupsAndLerpColorIsLinearPerChannel()
        {
            // The registry must list exactly Quad and w, in that order, and the editor shows both
            // names.
            Assert.Equal(new[] { typeof(Quad), typeof(w) }, EaseRegistry.EaseTypes.ToArray());
            startEditor();
            Assert.Contains("Quad", Host.shown);
            Assert.Contains("w", Host.shown);
            // The expected red and green values are channel midpoints: r = (0.2 + 0.6) / 2 = 0.5
            // and g = 0.1.
            assertColor(new Color(0.5f, 0.1f, 1, 0.5f), EaseRegistry.LerpColor(new Color(0.2f, 0, 1, 1), new Color(0.6f, 0.2f, 0, -1), 0.5f));
        }

        private void startEditor()
        {
            // The editor gets a frame to draw before the first click, so its labels are already in
            // Host.shown.
            new GameObject("Editor").AddComponent<TweenEditor>().TargetTransform = myTarget.transform;
            Host.Frame(0.5f);
        }

        private static void click(string label)
        {
            Host.Click(label);
            Host.Frame(0.5f);
        }

        private static void type(string label, string text)
        {
            Host.Type(label, text);
            Host.Frame(0.5f);
        }

        /// <summary>
        /// Returns the entry that follows the label in Host.shown; if the label is missing, IndexOf
        /// gives -1 and this returns the first entry.
        /// </summary>
        private static string field(string label)
        {
            return Host.shown[Host.shown.IndexOf(label) + 1];
        }

        private static void frames(int count)
        {
            for (int i = 0; i < count; i++)
            {
                Host.Frame(0.5f);
            }
        }

        private static void assertColor(Color expected, Color actual)
        {
            // Compares the four channels one by one, allowing a difference of up to 0.01.
            Assert.Equal(new[] { expected.r, expected.g, expected.b, expected.a }, new[] { actual.r, actual.g, actual.b, actual.a }, new Tolerance());
        }

        /// <summary>
        /// GetHashCode returns 0 for every value, so floats that Equals treats as close never hash
        /// differently.
        /// </summary>
        private class Tolerance : System.Collections.Generic.IEqualityComparer<float>
        {
            public bool Equals(float x, float y) => Math.Abs(x - y) < 0.01f;

            public int GetHashCode(float obj) => 0;
        }
    }
}
