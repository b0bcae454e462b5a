/*
 * Drives the game's scenes without Unity, through a host that stands in for it. Each scene method
 * builds windows, effects or logic objects with BaseObject.createObject, steps time with
 * Host.Frame, clicks or types through Host, and prints what changed. Main fixes the order: the
 * tween editor runs first, then the save file is removed and a Boot object with BootManager is
 * made. BootManager's Awake fills AppInfo and GameServices and registers the fabrics that the
 * later scenes build from. Later scenes share state through those services, the loaded level,
 * progress in Saves/save.json and listeners added earlier that go on printing.
 */
using System;
using System.IO;
using System.Linq;
using dracula;
using dracula.logic;
using dracula.ui;
using dracula.ui.extra;
using dracula.ui.d9windows;
using GameUi;
using Popups;
using ni.camera.effects;
using ni.game.based;
using ni.game.based.text;
using ni.game.based.ui;
using ni.game.gameresources.events;
using ni.game.logic;
using ni.game.logic.features;
using ni.animation.mesh;
using ni.manuscript;
using ni.utils.calc;
using ni.utils.str;
using ni.serialization;
using ni.ui;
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
            // A new player: no saved progress.
            if (File.Exists("Saves/save.json"))
            {
                // The deletion happens before the Boot object is made because BootManager's Awake
                // builds its SaveData on this same path; the stone puzzle later reads this file
                // for its completion flag.
                File.Delete("Saves/save.json");
            }

            // Awake sets AppInfo.eventManager, AppInfo.db, GameServices.soundManager and the
            // fabrics that every scene below relies on, so this line must come before them.
            new GameObject("Boot").AddComponent<BootManager>();
            cameraEffectsScene();
            scrollWindowScene();
            mapWindowsScene();
            guideAndTutorialScene();
            taskLineScene();
            craftHighlightScene();
            featureScene();
        }

        /// <summary>
        /// Loads level 7 and builds a three-part tavern and a feature from JSON. It runs the
        /// feature on the tavern's entity, then prints the variables, the parts' sequences, the
        /// level's star counts and the coin text.
        /// </summary>
        private static void featureScene()
        {
            Console.WriteLine("== A feature that runs both actions");
            LevelObject level = LevelObject.loadLevel(7);
            JsonSerializer tavernJson = JsonSerializer.parse("{ \"name\": \"Tavern\", \"parts\": [ { \"name\": \"door\" }, { \"name\": \"door_open\" }, { \"name\": \"roof\" } ] }");
            MeshAnimatorObject tavern = BaseObject.createObject<MeshAnimatorObject>(tavernJson);
            FeatureBase feature = FeatureBase.createFromJson(JsonSerializer.parse(@"{ ""actions"": [
                { ""type"": ""changeVariables"", ""customVar"": ""traderGoods"", ""expressions"": ""gold=gold+1"" },
                { ""type"": ""ChangePartAction"", ""partName"": ""door"", ""sequence"": ""open"", ""searchFoolName"": false, ""randomFPS"": true } ] }"));
            // getActionsByType finds actions by the string the JSON's type field holds; the first
            // one's runtime class is printed to show which registered action the feature made for
            // it.
            Console.WriteLine("level 7 makes the change-variables action a " + feature.getActionsByType(SystemStrings.str_changeVariables)[0].GetType().Name
                + " that changes " + DraculaLogicHelper.getFirstChangedVariable(feature.getActionsByType(SystemStrings.str_changeVariables)).getName());
            // The prints after this line read the state that the feature's two actions left
            // behind.
            feature.process(tavern.getEntity(), () => Console.WriteLine("feature done"));
            // traderCoins is printed beside gold, the variable the JSON's expression names, to
            // show which of them the change-variables action touched.
            Console.WriteLine("traderCoins " + AppInfo.calculation.getVariableValueAsInt(Str.create("traderCoins")) + ", gold " + AppInfo.calculation.getVariableValueAsInt(Str.create("gold")));
            foreach (SequencePart part in tavern.myMeshAnimator.getParts())
            {
                // Each part's mySequencePart is cast to MeshAnimator to read its sequence, and a
                // part with no sequence prints "-". The fps is read for "open", the sequence the
                // ChangePartAction asked for with randomFPS set.
                MeshAnimator animator = (MeshAnimator) part.mySequencePart;
                Console.WriteLine("  part " + part.mySequenceName + ": sequence " + (animator.getSequence()?.String ?? "-") + ", fps " + animator.getSequenceFPS(Str.create("open")));
            }

            // Each time in seconds becomes a star count for level 7, so the four values show where
            // that level's thresholds fall.
            Console.WriteLine("stars for 100 s, 150 s, 250 s, 400 s: " + string.Join(" ", new[] { 100, 150, 250, 400 }.Select(t => DraculaLogicHelper.getLevelStarsAmount(t, level))));
            // The key is the current player plus _SHOP_POINTS; the coin text is printed right
            // after, so it can be compared with this stored 1250.
            AppInfo.db.setInt(AppInfo.getCurrentPlayer() + "_SHOP_POINTS", 1250);
            TextObjectTMP coins = BaseObject.createObject<TextObjectTMP>();
            DraculaLogicHelper.setTotalCoinsText(coins);
            Console.WriteLine("coins text: " + coins.getText());
        }

        /// <summary>
        /// Binds a TaskDisplay to a task whose condition is wood &gt;= 10, with wood starting at 2.
        /// It raises wood to 7 and then to 10, and finally rebinds to another task.
        /// </summary>
        private static void taskLineScene()
        {
            Console.WriteLine("== Task line");
            CalcVarBase wood = new CalcVarBase(Str.create("wood"), 2);
            Task collect = new Task(Str.create("task_collect_wood"), new SubCondition(wood, ">=", 10));
            TaskDisplay display = BaseObject.createObject<TaskDisplay>();
            // The text object is fetched once, before binding, and read after every change, so the
            // scene relies on the display updating this same object.
            TextObjectTMP text = display.getChildByName<TextObjectTMP>("TaskText");
            display.BindTask(collect);
            Console.WriteLine("task: " + text.getText() + ", panel width " + display.GetPanelWidth());
            wood.setValue(7);
            Console.WriteLine("wood 7: " + text.getText());
            wood.setValue(10);
            // 10 meets >= 10, so this is the first print where the condition holds, and the font
            // style is printed with it.
            Console.WriteLine("wood 10: " + text.getText() + " in " + text.getFontStyle());
            for (int i = 0; i < 3; i++)
            {
                // Three quarter-second frames, 0.75 s in all, let any timed change after
                // completion run.
                Host.Frame(0.25f);
            }

            display.BindTask(new Task(Str.create("task_build_house"), new SubCondition(new CalcVarBase(Str.create("houses"), 0), ">=", 1)));
            // wood belongs to the first task, so changing it after the rebind tests whether the
            // display still follows the old task's variable.
            wood.setValue(3);
            Console.WriteLine("rebound: " + text.getText() + " (wood changes no longer show)");
            display.destroy();
        }

        /// <summary>
        /// Builds a panel of three CraftButtons from JSON. For levels 1 and 5 it opens a
        /// CraftHighlightPopup, lets a quarter second pass and reports which buttons are blinking.
        /// </summary>
        private static void craftHighlightScene()
        {
            Console.WriteLine("== Craft highlight");
            JsonSerializer panel = new JsonSerializer();
            JsonSerializer.Array buttons = panel.addArray("children");
            for (int i = 0; i < 3; i++)
            {
                JsonSerializer button = buttons.addItem();
                button.add("class", "CraftButton");
                button.add("name", "CraftButton" + i);
                button.add("craftRecipeType", i);
            }

            // The panel and its buttons stay in the scene across both levels; only the popup is
            // made and destroyed per level.
            BaseObject.createObject<DisplayObject>(panel);
            foreach (int level in new[] { 1, 5 })
            {
                LevelObject.loadLevel(level);
                CraftHighlightPopup popup = BaseObject.createObject<CraftHighlightPopup>();
                Host.Frame(0.25f);
                // A button counts as blinking when its x scale differs from 1, so the check
                // assumes buttons rest at scale 1. For example, a TweenFactory.createPulse tween
                // 0.25 s into its 0.8 s cycle has progress 0.3125 and ease sin(π·0.3125) ≈ 0.83,
                // giving an x scale of about 1.083.
                Console.WriteLine("level " + level + " (" + string.Join(", ", LevelObject.getLevelObject().getVariables()) + "): blinking "
                    + string.Join(" ", Enumerable.Range(0, 3).Where(i => GameObject.Find("CraftButton" + i).transform.localScale.x != 1).Select(i => "CraftButton" + i)));
                popup.destroy();
            }
        }

        /// <summary>
        /// For levels 1 and 2, opens a SingleGuideWindow and prints its background fill's rotation,
        /// texture and _RGBT tint with the slide area's pages, then clicks back. Afterwards it runs
        /// the OpenFaceTutorialBox manuscript expression and prints the tutorial box's text.
        /// </summary>
        private static void guideAndTutorialScene()
        {
            Console.WriteLine("== Guide and tutorial");
            for (int level = 1; level <= 2; level++)
            {
                LevelObject.loadLevel(level);
                SingleGuideWindow guide = BaseObject.createObject<SingleGuideWindow>();
                MeshAnimatorObject fill = guide.getChildByName<MeshAnimatorObject>("backgroundFill");
                Material material = fill.GetComponent<Renderer>().sharedMaterial;
                Vector4 tint = material.GetVector("_RGBT");
                Console.WriteLine("level " + level + " guide: backgroundFill turned " + fill.transform.rotation.eulerAngles.z + ", texture "
                    + material.GetTexture("_MainTex").name + ", tint (" + tint.x + ", " + tint.y + ", " + tint.z + ", " + tint.w + "), pages: "
                    + string.Join(", ", guide.getChildByName<NISlideAreaNew>("NISlideAreaNew").getPages()));
                // Host.Click takes the button's GameObject; the GameObject.Find that follows
                // reports whether the back button closed the window.
                Host.Click(guide.getChildByName<NIButton>("backButton").gameObject);
                Console.WriteLine("back clicked; guide open: " + (GameObject.Find("SingleGuideWindow") != null));
            }

            // BootManager registers OpenFaceTutorialBox with Manuscript, which is what lets this
            // name run; the box is then found by its object name.
            Manuscript.run("OpenFaceTutorialBox");
            Console.WriteLine("manuscript ran OpenFaceTutorialBox: FaceTutorialBox shows \""
                + GameObject.Find("FaceTutorialBox").GetComponent<FaceTutorialBox>().getChildByName<TextObjectTMP>("Text").getText() + "\"");
        }

        /// <summary>
        /// Marks progress in two rounds and opens the book, drill and stone windows after each, so
        /// their counters can be compared. It then solves the stone puzzle by clicking, checks the
        /// save file, clicks back during the celebration, steps frames and reopens the window.
        /// </summary>
        private static void mapWindowsScene()
        {
            Console.WriteLine("== Map windows (the host stands in for the map screen)");
            new GameObject("Main Camera").AddComponent<Camera>();
            // The listener stays for the rest of the run, so any later window that raises this
            // event prints a line here.
            AppInfo.eventManager.addListener<AdditionalMapWindowClosedEvent>(e => Console.WriteLine("event: AdditionalMapWindowClosedEvent"));
            // Levels 1 to 29 and extra levels from FIRST_EXTRA_LEVEL to 57; the second round below
            // extends them to 51 and 63.
            pass(1, 29);
            pass(LogicHelper.FIRST_EXTRA_LEVEL, 57);
            showMapWindows();
            pass(1, 51);
            pass(LogicHelper.FIRST_EXTRA_LEVEL, 63);
            showMapWindows();

            StonesWindow stones = BaseObject.createObject<StonesWindow>();
            // Shards are named shard00 to shard63 with two digits. Names missing from this window
            // come back null and are dropped, so the array holds only existing shards, in name
            // order.
            MeshAnimatorObject[] shards = Enumerable.Range(0, 64).Select(i => stones.getChildByName<MeshAnimatorObject>("shard" + i.ToString("00"))).Where(s => s != null).ToArray();
            Console.WriteLine("stone puzzle, angles: " + string.Join(" ", shards.Select(s => s.TransformDataComponent.getAngle())));
            int clicks = 0;
            // Only shards with an angle above 0 are turned, and the inner loop relies on each
            // click raising the angle until it reaches 360.
            foreach (MeshAnimatorObject shard in shards.Where(s => s.TransformDataComponent.getAngle() > 0))
            {
                while (shard.TransformDataComponent.getAngle() < 360)
                {
                    Host.Click(shard.gameObject);
                    clicks++;
                }
            }

            // The file is read right after the last click, so this shows whether completion
            // reaches Saves/save.json at once.
            Console.WriteLine("solved in " + clicks + " clicks; save file: " + File.ReadAllText("Saves/save.json").Contains("\"STONE_PUZZLE_COMPLETED\": true"));
            Host.Click(stones.getChildByName<NIButton>("backButton").gameObject);
            // This back click comes while the celebration runs, and the check shows whether the
            // window stays open through it.
            Console.WriteLine("back clicked during the celebration; window open: " + (GameObject.Find("StonesWindow") != null));
            for (int i = 0; i < 5; i++)
            {
                // Five half-second frames cover t = 0.5 s to 2.5 s. getPlayingComics is null until
                // BootManager.processComics has been called, hence the empty list in the print.
                frame();
                Console.WriteLine("  t=" + (i + 1) * 0.5f + "s shard03 scale " + shards[0].transform.localScale + ", comic: "
                    + string.Join(", ", AppInfo.getBootManager().getPlayingComics()?.pages ?? new System.Collections.Generic.List<string>()));
            }

            Host.Click(stones.getChildByName<NIButton>("backButton").gameObject);
            stones = BaseObject.createObject<StonesWindow>();
            // Each old shard's name is looked up in the new window, and Distinct collapses the
            // angles, so a single value means every shard reopened alike.
            Console.WriteLine("reopened, solved: angles " + string.Join(" ", shards.Select(s => stones.getChildByName<MeshAnimatorObject>(s.name).TransformDataComponent.getAngle()).Distinct()));
            stones.destroy();
        }

        /// <summary>
        /// Marks levels first through last as passed, both ends included, and nothing when first is
        /// greater than last. It then prints the first level and the first extra level not yet
        /// passed.
        /// </summary>
        private static void pass(int first, int last)
        {
            for (int level = first; level <= last; level++)
            {
                LogicHelper.setLevelPassed(level);
            }

            Console.WriteLine("progress: first level not passed " + LogicHelper.getFirstNotPassedLevel() + ", first extra level not passed " + LogicHelper.getFirstNotPassedExtraLevel());
        }

        /// <summary>
        /// Each window is made fresh and its CounterText printed. The book window is closed by its
        /// back button and the other two are destroyed directly.
        /// </summary>
        private static void showMapWindows()
        {
            BookWindow books = BaseObject.createObject<BookWindow>();
            Console.WriteLine("BookWindow " + counter(books) + ", books: "
                + string.Join(" ", Enumerable.Range(1, 5).Select(i => books.getChildByName<MeshAnimatorObject>("questbook" + i).myMeshAnimator.getSequence())));
            Host.Click(books.getChildByName<NIButton>("backButton").gameObject);
            DrillWindow drill = BaseObject.createObject<DrillWindow>();
            Console.WriteLine("DrillWindow " + counter(drill) + ", parts shown: "
                + string.Join(" ", new[] { "d9bodybook", "d9bigwheelsbook", "d9headlightsbook", "d9powerfuldrillbook" }.Where(n => drill.getChildByName<MeshAnimatorObject>(n).gameObject.activeSelf)));
            drill.destroy();
            StonesWindow stones = BaseObject.createObject<StonesWindow>();
            Console.WriteLine("StonesWindow " + counter(stones));
            stones.destroy();
        }

        private static string counter(BaseObject window)
        {
            return "counter " + window.getChildByName<TextObjectTMP>("CounterText").getText();
        }

        /// <summary>
        /// Puts four camera effects on a new camera and prints one material property of each over
        /// two frames, setting new values in between. It then round-trips SunRaysEffect through
        /// scene JSON.
        /// </summary>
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
                // Values are set only after the print, so frame 0 shows the effects' starting
                // values. Frame 1, printed after the next frame, shows whether the setters reached
                // the materials.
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
            // SourceX and PrimaryRayColor were set above but PrimarySpeed never was, so the
            // read-back shows both set fields and an untouched one.
            SunRaysEffect loaded = BaseObject.createObject<SunRaysEffect>(json);
            Console.WriteLine("read back: SourceX=" + loaded.SourceX + " PrimaryRayColor=" + loaded.PrimaryRayColor + " PrimarySpeed=" + loaded.PrimarySpeed);
            // The camera is deactivated at the end; mapWindowsScene later makes its own Main
            // Camera.
            camera.SetActive(false);
        }

        /// <summary>
        /// Opens a ScrollWindow through the ScrollWindowFabric that BootManager registers, prints
        /// the sounds played, clicks OK and prints the sounds again with whether the window is
        /// still found.
        /// </summary>
        private static void scrollWindowScene()
        {
            Console.WriteLine("== Scroll window");
            // The listener stays for the rest of the run, so later ActionEvents also print.
            AppInfo.eventManager.addListener<ActionEvent>(e => Console.WriteLine("event: ActionEvent " + e.action));
            ScrollWindow window = BaseObject.createObject<ScrollWindow>();
            Console.WriteLine("sounds: " + string.Join(", ", GameServices.soundManager.played));
            Host.Click(window.getChildByName<ni.ui.NIButton>("OK_btn").gameObject);
            Console.WriteLine("after OK: sounds: " + string.Join(", ", GameServices.soundManager.played) + "; window open: " + (GameObject.Find("ScrollWindow") != null));
        }

        /// <summary>
        /// Works TweenEditor's on-screen controls by their labels: names the tween, picks a Quad
        /// Out Y-position tween and plays it, then builds and plays a chain. It also saves to
        /// Assets/Resources/Tweens/Demo.txt, types a non-numeric duration and reloads the file.
        /// </summary>
        private static void tweenEditorScene()
        {
            Console.WriteLine("== Tween editor");
            GameObject target = new GameObject("Target");
            target.AddComponent<Renderer>().sharedMaterial = new Material(Shader.Find("Standard"));
            TweenEditor editor = new GameObject("TweenEditor").AddComponent<TweenEditor>();
            editor.TargetTransform = target.transform;
            // The saved file later takes this typed name, since ResourceNames.forTypedName returns
            // it unchanged.
            Host.Type("Name: ", "Demo");
            frame();
            Console.WriteLine("shown: " + string.Join(" | ", Host.shown));
            click("set Y position");
            click("Quad");
            click("Out");
            Console.WriteLine("ease preview, then 'play current tween':");
            click("play current tween");
            // Five half-second frames print the target's position over 2.5 s of the tween.
            for (int i = 0; i < 5; i++)
            {
                frame();
                Console.WriteLine("  target at " + target.transform.position);
            }

            // Pressed twice, so the chain gets two entries; TweenChain rewinds each entry as it
            // begins, so a repeated entry replays from its start.
            click("add current to chain");
            click("add current to chain");
            frame();
            Console.WriteLine(Host.shown[0]);
            click("play chain");
            // Nine half-second frames, 4.5 s, follow the target through the chain.
            for (int i = 0; i < 9; i++)
            {
                frame();
                Console.WriteLine("  target at " + target.transform.position);
            }

            click("Save Tween");
            Console.WriteLine("Assets/Resources/Tweens/Demo.txt:\n" + File.ReadAllText("Assets/Resources/Tweens/Demo.txt"));
            // "abc" is not a number. Two frames let the editor react before fields 1 to 8 of
            // Host.shown are printed, and Load File then shows which fields the saved file
            // restores.
            Host.Type("duration: ", "abc");
            frame();
            frame();
            Console.WriteLine("fields after typing 'abc' as the duration: " + string.Join(" ", Host.shown.GetRange(1, 8)));
            click("Load File");
            frame();
            Console.WriteLine("fields after 'Load File': " + string.Join(" ", Host.shown.GetRange(1, 8)));
            Host.Clear();
        }

        /// <summary>
        /// Every click is followed by one half-second frame, so its effect shows before the next
        /// step.
        /// </summary>
        private static void click(string label)
        {
            Host.Click(label);
            frame();
        }

        /// <summary>
        /// 0.5 s is the step most scenes use; the task and craft scenes call Host.Frame with 0.25 s
        /// directly.
        /// </summary>
        private static void frame()
        {
            Host.Frame(0.5f);
        }
    }
}
