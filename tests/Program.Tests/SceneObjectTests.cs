/*
 * Checks camera effects and JSON-built scene objects. Each test starts with a cleared host and a
 * boot object, and myActions records every ActionEvent's action. The effect tests check each
 * effect's shader, that it copies fields to material properties on every frame, that serialize and
 * createObject round-trip its settings, and that onCreated runs once after the fields load. The
 * remaining tests cover the scroll window's sounds and action, finding and destroying nested
 * children, and refusing an unknown child class.
 */
using System;
using System.Collections.Generic;
using dracula;
using GameUi;
using ni.camera.effects;
using ni.game.based;
using ni.game.gameresources.events;
using ni.serialization;
using ni.ui;
using TweenTools;
using UnityEngine;
using Xunit;

namespace Program.Tests
{
    public class SceneObjectTests
    {
        /// <summary>
        /// This list is new for each test, because xUnit builds a fresh instance per test.
        /// </summary>
        private readonly List<string> myActions = new List<string>();

        public SceneObjectTests()
        {
            Host.Clear();
            new GameObject("Boot").AddComponent<BootManager>();
            AppInfo.eventManager.addListener<ActionEvent>(e => myActions.Add(e.action));
        }

        /// <summary>
        /// Field names and shader property names differ: Falloff is written to _Fallof, and
        /// TimeFactor to _TTT.
        /// </summary>
        [Theory]
        [InlineData(typeof(CartoonWaterEffect), "VellaLio/Water/CartoonWater", "Falloff", "_Fallof")]
        [InlineData(typeof(CartoonWaterEffect), "VellaLio/Water/CartoonWater", "TimeFactor", "_TTT")]
        [InlineData(typeof(SunRaysEffect), "VellaLio/Sun/SunRays", "SourceX", "_X")]
        [InlineData(typeof(WaterShineEffect), "VellaLio/Water/WaterShine", "CellSize", "_CellSize")]
        [InlineData(typeof(WaterSurfaceEffect), "VellaLio/Water/WaterSurface", "ScrollX", "_ScrollX")]
        public void cameraEffectWritesItsFieldsToItsShaderEachRender(Type effectType, string shaderName, string field, string property)
        {
            GameObject camera = new GameObject("Camera");
            camera.AddComponent<Camera>();
            // The effect type is only known at run time, so the generic AddComponent is built and
            // invoked through reflection.
            BaseCameraEffect effect = (BaseCameraEffect) typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(effectType).Invoke(camera, null);
            Assert.Equal(shaderName, effect.material.shader.name);
            // The first frame copies the default field value. The test then sets the field to 7.5
            // and expects it on the material after the next frame, so the copy must happen on
            // every render, not once.
            Host.Frame(0.1f);
            Assert.Equal(effectType.GetField(field).GetValue(effect), effect.material.GetFloat(property));
            effectType.GetField(field).SetValue(effect, 7.5f);
            Host.Frame(0.1f);
            Assert.Equal(7.5f, effect.material.GetFloat(property));
        }

        [Fact]
        public void effectSettingsReadBackFromTheirSceneJson()
        {
            // Each lambda pair changes one setting and reads it back, so the round trip is checked
            // for one value per effect type.
            assertReadBack<SunRaysEffect>(e => e.PrimaryRayColor = new Color(1, 0.5f, 0.25f, 1), e => e.PrimaryRayColor.g);
            assertReadBack<WaterShineEffect>(e => e.AlphaShine = 0.7f, e => e.AlphaShine);
            assertReadBack<WaterSurfaceEffect>(e => e.ScrollX = -4, e => e.ScrollX);
        }

        [Fact]
        public void effectRunsOnCreatedOnceAfterItsFieldsAndMissingKeysLoadAsZero()
        {
            JsonSerializer json = new JsonSerializer();
            // The key is the shader property "_X", not the field name SourceX, so fields load from
            // their property keys.
            json.add("_X", 2);
            RecordingSunRays effect = BaseObject.createObject<RecordingSunRays>(json);
            // onCreated saw SourceX exactly once and already at 2, so it runs once and only after
            // the fields load. PrimarySpeed had no key and loads as 0.
            Assert.Equal(new[] { 2f }, effect.sourceXAtCreated);
            Assert.Equal(0, effect.PrimarySpeed);
        }

        [Fact]
        public void scrollWindowOpensFromItsLayoutAndClosesOnOk()
        {
            ScrollWindow window = BaseObject.createObject<ScrollWindow>();
            // Creating the window plays "flying scrolls" and sends "messageGodBoxCreated" before
            // any click.
            Assert.Equal(new[] { "flying scrolls" }, GameServices.soundManager.played);
            Assert.Equal(new[] { "messageGodBoxCreated" }, myActions);
            GameObject ok = window.getChildByName<NIButton>("OK_btn").gameObject;
            // After two OK clicks, the played list holds exactly one more entry, and neither the
            // window nor its OK button remains in the scene.
            Host.Click(ok);
            Host.Click(ok);
            Assert.Equal(new[] { "flying scrolls", "flying scrolls_1" }, GameServices.soundManager.played);
            Assert.Null(GameObject.Find("ScrollWindow"));
            Assert.Null(GameObject.Find("OK_btn"));
        }

        [Fact]
        public void scrollWindowWithoutOkButtonStillOpens()
        {
            // With empty JSON the window has no children and so no OK button, but it still sends
            // its created action.
            BaseObject.createObject<ScrollWindow>(new JsonSerializer());
            Assert.Equal(new[] { "messageGodBoxCreated" }, myActions);
        }

        [Fact]
        public void nestedChildrenAreFoundAndDestroyedWithTheirParent()
        {
            JsonSerializer json = new JsonSerializer();
            JsonSerializer child = json.addArray("children").addItem();
            child.add("class", "NIButton");
            child.add("name", "Outer");
            JsonSerializer grandchild = child.addArray("children").addItem();
            grandchild.add("class", "SunRaysEffect");
            grandchild.add("name", "Inner");
            // The lookup searches below the direct children and also filters by type. "Inner" is a
            // SunRaysEffect, so asking for it as an NIButton returns null.
            DisplayObject root = BaseObject.createObject<DisplayObject>(json);
            Assert.NotNull(root.getChildByName<SunRaysEffect>("Inner"));
            Assert.Null(root.getChildByName<NIButton>("Inner"));
            Assert.Same(root.getChildByName<NIButton>("Outer").transform, BaseObject._findChildByNameDeep("Outer"));

            int handled = 0;
            // Destroying the root calls its handler once and also removes the nested grandchild.
            root.addDestroyHandler(() => handled++, null);
            root.destroy();
            Assert.Equal(1, handled);
            Assert.Null(BaseObject._findChildByNameDeep("Inner"));
        }

        [Fact]
        public void childOfAnUnregisteredClassIsRefused()
        {
            JsonSerializer json = new JsonSerializer();
            json.addArray("children").addItem().add("class", "Unknown");
            // A class name that is not registered makes creation throw KeyNotFoundException
            // instead of skipping the child.
            Assert.Throws<KeyNotFoundException>(() => BaseObject.createObject<DisplayObject>(json));
        }

        /// <summary>
        /// Changes one setting, serializes, rebuilds the effect through createObject and serializes
        /// again. Both JSON strings must match, and the changed value must survive.
        /// </summary>
        private static void assertReadBack<T>(Action<T> change, Func<T, float> changed) where T : BaseCameraEffect, new()
        {
            // The effect is added directly rather than through createObject, so it starts from its
            // defaults before the change.
            T effect = new GameObject("Camera").AddComponent<T>();
            change(effect);
            JsonSerializer json = new JsonSerializer();
            effect.serialize(json);
            T loaded = BaseObject.createObject<T>(json);
            JsonSerializer again = new JsonSerializer();
            loaded.serialize(again);
            Assert.Equal(json.serialize(), again.serialize());
            Assert.Equal(changed(effect), changed(loaded));
        }

        public class RecordingSunRays : SunRaysEffect
        {
            /// <summary>
            /// Holds SourceX at each onCreated call, so both how many calls happened and the value
            /// seen can be checked.
            /// </summary>
            public readonly List<float> sourceXAtCreated = new List<float>();

            protected override void onCreated()
            {
                sourceXAtCreated.Add(SourceX);
            }
        }
    }
}
