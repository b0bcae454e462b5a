using System;
using System.IO;
using dracula;
using GameUi;
using ni.camera.effects;
using ni.game.based;
using ni.game.gameresources.events;
using ni.serialization;
using TweenTools;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// Plays Unity's part for the project's scripts: builds each scene from the project's own
    /// classes, runs frames, clicks and types as a player would, and prints what each step shows.
    /// Run it from the repository's root, where Assets/ is.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            tweenEditorScene();
            new GameObject("Boot").AddComponent<BootManager>();
            cameraEffectsScene();
            scrollWindowScene();
        }

        private static void cameraEffectsScene()
        {
            Console.WriteLine("== Camera effects");
            GameObject camera = new GameObject("Main Camera");
            camera.AddComponent<Camera>();
            BaseCameraEffect[] effects = { camera.AddComponent<CartoonWaterEffect>(), camera.AddComponent<SunRaysEffect>(),
                camera.AddComponent<WaterShineEffect>(), camera.AddComponent<WaterSurfaceEffect>() };
            for (int i = 0; i < 2; i++)
            {
                frame();
                Console.WriteLine("frame " + i + ": " + effects[0].material.name + " _Fallof=" + effects[0].material.GetFloat("_Fallof")
                    + ", " + effects[1].material.name + " _X=" + effects[1].material.GetFloat("_X")
                    + ", " + effects[2].material.name + " _CellSize=" + effects[2].material.GetFloat("_CellSize")
                    + ", " + effects[3].material.name + " _ScrollX=" + effects[3].material.GetFloat("_ScrollX"));
                ((CartoonWaterEffect) effects[0]).Falloff = 32;
                ((SunRaysEffect) effects[1]).SourceX = 0.75f;
                ((WaterShineEffect) effects[2]).CellSize = 16;
                ((WaterSurfaceEffect) effects[3]).ScrollX = -2;
            }

            ((SunRaysEffect) effects[1]).PrimaryRayColor = new Color(1, 0.9f, 0.5f, 1);
            JsonSerializer json = new JsonSerializer();
            effects[1].serialize(json);
            Console.WriteLine("SunRaysEffect as scene JSON:\n" + json.serialize());
            SunRaysEffect loaded = BaseObject.createObject<SunRaysEffect>(json);
            Console.WriteLine("read back: SourceX=" + loaded.SourceX + " PrimaryRayColor=" + loaded.PrimaryRayColor + " PrimarySpeed=" + loaded.PrimarySpeed);
            camera.SetActive(false);
        }

        private static void scrollWindowScene()
        {
            Console.WriteLine("== Scroll window");
            AppInfo.eventManager.addListener<ActionEvent>(e => Console.WriteLine("event: ActionEvent " + e.action));
            ScrollWindow window = BaseObject.createObject<ScrollWindow>();
            Console.WriteLine("sounds: " + string.Join(", ", GameServices.aem.played));
            Host.Click(window.getChildByName<ni.ui.NIButton>("OK_btn").gameObject);
            Console.WriteLine("after OK: sounds: " + string.Join(", ", GameServices.aem.played) + "; window open: " + (GameObject.Find("ScrollWindow") != null));
        }

        private static void tweenEditorScene()
        {
            Console.WriteLine("== Tween editor");
            GameObject target = new GameObject("Target");
            target.AddComponent<Renderer>().sharedMaterial = new Material(Shader.Find("Standard"));
            TweenEditor editor = new GameObject("TweenEditor").AddComponent<TweenEditor>();
            editor.TargetTransform = target.transform;
            Host.Type("Name: ", "Demo");
            frame();
            Console.WriteLine("shown: " + string.Join(" | ", Host.shown));
            click("set Y position");
            click("Quad");
            click("Out");
            Console.WriteLine("ease preview, then 'play current tween':");
            click("play current tween");
            for (int i = 0; i < 5; i++)
            {
                frame();
                Console.WriteLine("  target at " + target.transform.position);
            }

            click("add current to chain");
            click("add current to chain");
            frame();
            Console.WriteLine(Host.shown[0]);
            click("play chain");
            for (int i = 0; i < 9; i++)
            {
                frame();
                Console.WriteLine("  target at " + target.transform.position);
            }

            click("Save Tween");
            Console.WriteLine("Assets/Resources/Tweens/Demo.txt:\n" + File.ReadAllText("Assets/Resources/Tweens/Demo.txt"));
            Host.Type("duration: ", "abc");
            frame();
            frame();
            Console.WriteLine("fields after typing 'abc' as the duration: " + string.Join(" ", Host.shown.GetRange(1, 8)));
            click("Load File");
            frame();
            Console.WriteLine("fields after 'Load File': " + string.Join(" ", Host.shown.GetRange(1, 8)));
            Host.Clear();
        }

        private static void click(string label)
        {
            Host.Click(label);
            frame();
        }

        private static void frame()
        {
            Host.Frame(0.5f);
        }
    }
}
