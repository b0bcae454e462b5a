using System;
using System.IO;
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
