/*
 * Checks the extra map windows (drill, book library and stone circle) against the player's level
 * progress. The constructor deletes the save file, sets a 1024x768 screen and adds a camera and a
 * boot object, and pass then marks a range of levels as passed before a window is created.
 * Counters, part and shard visibility, and animator sequences are read back through the name
 * lookups in counter, shard and shards. The stone puzzle test drives a full solve with clicks and
 * timed frames. It checks the saved completion flag, when the comic starts, and that the back
 * button closes the window only once the ending has played.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using dracula;
using dracula.ui;
using dracula.ui.d9windows;
using ni.camera;
using ni.game.based;
using ni.game.based.text;
using ni.game.logic;
using ni.ui;
using UnityEngine;
using Xunit;

namespace Program.Tests
{
    public class MapWindowTests
    {
        /// <summary>
        /// These five shards start upright in the full puzzle; the shards test treats every other
        /// existing shard as a broken one that must be turned back.
        /// </summary>
        private static readonly string[] Stable = { "shard31", "shard33", "shard05", "shard62", "shard35" };

        public MapWindowTests()
        {
            Host.Clear();
            // The file is deleted so that the check on the saved STONE_PUZZLE_COMPLETED flag only
            // sees what the current test wrote.
            if (File.Exists("Saves/save.json"))
            {
                File.Delete("Saves/save.json");
            }

            // This is the default resolution; the logo theory sets its own before creating the
            // window.
            Screen.SetResolution(1024, 768, false);
            new GameObject("Main Camera").AddComponent<Camera>();
            new GameObject("Boot").AddComponent<BootManager>();
        }

        /// <summary>
        /// The logo's offset from the left edge depends on the aspect ratio: 4:3 gives 2.58 and
        /// 16:10 gives 3.36. Both 16:9 and the wider 2560x1080 give 3.88, so the offset stops
        /// growing at 16:9.
        /// </summary>
        [Theory]
        [InlineData(1024, 768, 2.58f)]
        [InlineData(1280, 800, 3.36f)]
        [InlineData(1280, 720, 3.88f)]
        [InlineData(2560, 1080, 3.88f)]
        public void backButtonSitsBottomLeftAndLogoFollowsTheAspect(int width, int height, float logoOffset)
        {
            Screen.SetResolution(width, height, false);
            DrillWindow window = BaseObject.createObject<DrillWindow>();
            // The position is compared to two decimal places.
            Assert.Equal(CameraUtils.getMinX() + logoOffset, window.getChildByName<DisplayObject>("logo").transform.position.x, 2);
            Vector3 back = window.getChildByName<NIButton>("backButton").transform.position;
            // The back button sits 0.8 in from both the left and the bottom edge of the camera
            // view.
            Assert.Equal((CameraUtils.getMinX() + 0.8f, CameraUtils.getMinY() + 0.8f), (back.x, back.y));
        }

        [Fact]
        public void backClickFiresClosedEventWhileOpenThenCloses()
        {
            DrillWindow window = BaseObject.createObject<DrillWindow>();
            List<bool> openAtEvent = new List<bool>();
            // The listener records whether the window still exists when the event arrives. The
            // expected single true means the event fires once, before the window is destroyed.
            AppInfo.eventManager.addListener<AdditionalMapWindowClosedEvent>(e => openAtEvent.Add(GameObject.Find("DrillWindow") != null));
            Host.Click(window.getChildByName<NIButton>("backButton").gameObject);
            Assert.Equal(new[] { true }, openAtEvent);
            Assert.Null(GameObject.Find("DrillWindow"));
        }

        /// <summary>
        /// Passing levels 1 through 25 finds no book, 26 finds one, 42 finds three and 50 finds all
        /// five.
        /// </summary>
        [Theory]
        [InlineData(25, 0)]
        [InlineData(26, 1)]
        [InlineData(42, 3)]
        [InlineData(50, 5)]
        public void libraryShowsTheBooksFoundSoFar(int lastPassed, int books)
        {
            pass(1, lastPassed);
            BookWindow window = BaseObject.createObject<BookWindow>();
            Assert.Equal(books + "/5", counter(window));
            IEnumerable<string> sequences = Enumerable.Range(1, 5).Select(i => window.getChildByName<MeshAnimatorObject>("questbook" + i).myMeshAnimator.getSequence().String);
            // Found books play "idle1" and the rest play "idle0". For example, with three books
            // the sequences are idle1, idle1, idle1, idle0, idle0.
            Assert.Equal(Enumerable.Range(1, 5).Select(i => i <= books ? "idle1" : "idle0"), sequences);
        }

        [Fact]
        public void bookPopupIsSharedRegisteredAndHiddenOnOpenAndDestroy()
        {
            // BookProbe only exposes the static popup, so the popup is read after the first window
            // has been created.
            BaseObject.createObject<BookProbe>();
            MapInfoPopup popup = BookProbe.popup;
            popup.setActive(true);
            // A second window must reuse the same popup, keep it parented under the boot object,
            // and hide it on opening; destroying the window hides it again.
            BookWindow second = BaseObject.createObject<BookWindow>();
            Assert.Same(popup, BookProbe.popup);
            Assert.NotNull(popup.transform.parent.GetComponent<BootManager>());
            Assert.False(popup.gameObject.activeSelf);
            popup.setActive(true);
            second.destroy();
            Assert.False(popup.gameObject.activeSelf);
        }

        /// <summary>
        /// Passing no extra level shows 0/4 and no parts. Passing up to 57 shows 2/4 with only the
        /// lights and the drill. Passing up to 62 shows everything, so parts appear from the fourth
        /// one backwards.
        /// </summary>
        [Theory]
        [InlineData(LogicHelper.FIRST_EXTRA_LEVEL - 1, "0/4", false, false, false, false)]
        [InlineData(57, "2/4", false, false, true, true)]
        [InlineData(62, "4/4", true, true, true, true)]
        public void drillShowsItsPartsFromTheFourthBackwards(int lastExtraPassed, string count, bool body, bool wheels, bool lights, bool drill)
        {
            // When lastExtraPassed is FIRST_EXTRA_LEVEL - 1, the pass loop runs zero times.
            pass(LogicHelper.FIRST_EXTRA_LEVEL, lastExtraPassed);
            DrillWindow window = BaseObject.createObject<DrillWindow>();
            Assert.Equal(count, counter(window));
            Assert.Equal(new[] { body, wheels, lights, drill },
                new[] { "d9bodybook", "d9bigwheelsbook", "d9headlightsbook", "d9powerfuldrillbook" }.Select(n => window.getChildByName<MeshAnimatorObject>(n).gameObject.activeSelf));
        }

        /// <summary>
        /// The stone count jumps by tier: 0 up to level 16, 6 at 17, 97 at 47 and all 128 at 48.
        /// </summary>
        [Theory]
        [InlineData(16, "0/128")]
        [InlineData(17, "6/128")]
        [InlineData(47, "97/128")]
        [InlineData(48, "128/128")]
        public void stoneCounterFollowsTheTier(int lastPassed, string count)
        {
            pass(1, lastPassed);
            Assert.Equal(count, counter(BaseObject.createObject<StonesWindow>()));
        }

        [Fact]
        public void belowTheTopTierUnlockedGroupsShowDimmedAndTheRestHide()
        {
            // At level 22 the test expects only the unlocked groups, and each is tinted with _HSBA
            // (0, 0, -0.5, 1).
            pass(1, 22);
            StonesWindow window = BaseObject.createObject<StonesWindow>();
            foreach (string name in new[] { "shard13", "shard35", "shard32", "shard53", "shard60" })
            {
                Assert.True(shard(window, name).gameObject.activeSelf);
                Assert.Equal(new Vector4(0, 0, -0.5f, 1), shard(window, name).myMeshAnimator.GetComponent<Renderer>().sharedMaterial.GetVector("_HSBA"));
            }

            Assert.False(shard(window, "shard14").gameObject.activeSelf);
            Assert.False(shard(window, "shard30").gameObject.activeSelf);
        }

        [Fact]
        public void stonePuzzleIsSolvedByTurningEachStoneBackUpright()
        {
            // Reaching level 48 opens the top tier, where the puzzle is set up.
            pass(1, 48);
            StonesWindow window = BaseObject.createObject<StonesWindow>();
            // Of the shards found, all but the five stable ones must start turned, at an angle
            // between 60 and 300. There are 32 such shards.
            List<MeshAnimatorObject> broken = shards(window).Where(s => !Stable.Contains(s.name)).ToList();
            Assert.Equal(32, broken.Count);
            Assert.All(broken, s => Assert.InRange(s.TransformDataComponent.getAngle(), 60, 300));
            Assert.All(shards(window).Where(s => Stable.Contains(s.name)), s => Assert.Equal(0, s.TransformDataComponent.getAngle()));
            // After half a second a broken stone's x scale is no longer 1, which shows the broken
            // stones are animating.
            Host.Frame(0.5f);
            Assert.NotEqual(1, broken[0].transform.localScale.x);

            // The completion flag must stay false until the last stone is upright. Each stone is
            // clicked until its angle reaches 360 and its scale settles back to 1.
            foreach (MeshAnimatorObject stone in broken)
            {
                Assert.False(AppInfo.db.getBool("STONE_PUZZLE_COMPLETED", false));
                while (stone.TransformDataComponent.getAngle() < 360)
                {
                    Host.Click(stone.gameObject);
                }

                Assert.Equal(1, stone.transform.localScale.x);
                Host.Frame(0.13f);
            }

            // Once the puzzle is solved a click no longer turns a stone, so its angle stays at
            // 360.
            Host.Click(broken[0].gameObject);
            Assert.Equal(360, broken[0].TransformDataComponent.getAngle());
            Assert.Contains("\"STONE_PUZZLE_COMPLETED\": true", File.ReadAllText("Saves/save.json"));
            List<AdditionalMapWindowClosedEvent> closed = new List<AdditionalMapWindowClosedEvent>();
            AppInfo.eventManager.addListener<AdditionalMapWindowClosedEvent>(closed.Add);
            // A back click during the ending sequence must not raise the closed event.
            Host.Click(window.getChildByName<NIButton>("backButton").gameObject);
            Assert.Empty(closed);

            // The ending runs on a timeline: at 0.5 s a stable shard is scaling, at 2.0 s no comic
            // is playing yet, at 2.5 s the two-page comic plays, and at 2.8 s every shard is back
            // at scale 1.
            Host.Frame(0.5f);
            Assert.NotEqual(1, shard(window, "shard31").transform.localScale.x);
            for (int i = 0; i < 3; i++)
            {
                Host.Frame(0.5f);
            }

            Assert.Null(AppInfo.getBootManager().getPlayingComics());
            Host.Frame(0.5f);
            Assert.Equal(new[] { "minigame_comics2_1", "minigame_comics2_2" }, AppInfo.getBootManager().getPlayingComics().pages);
            Host.Frame(0.3f);
            Assert.All(shards(window), s => Assert.Equal(1, s.transform.localScale.x));
            // After the ending, the back button works and raises exactly one closed event.
            Host.Click(window.getChildByName<NIButton>("backButton").gameObject);
            Assert.Single(closed);
        }

        [Fact]
        public void solvedStoneCircleOpensUprightWithoutPuzzle()
        {
            pass(1, 48);
            // With the flag already saved, the circle opens with every shard upright, and a click
            // turns none of them.
            AppInfo.db.setBool("STONE_PUZZLE_COMPLETED", true);
            StonesWindow window = BaseObject.createObject<StonesWindow>();
            Host.Click(shard(window, "shard03").gameObject);
            Assert.All(shards(window), s => Assert.Equal(0, s.TransformDataComponent.getAngle()));
        }

        /// <summary>
        /// Marks levels first through last inclusive; if last is smaller than first, nothing is
        /// marked.
        /// </summary>
        private static void pass(int first, int last)
        {
            for (int level = first; level <= last; level++)
            {
                LogicHelper.setLevelPassed(level);
            }
        }

        private static string counter(BaseObject window) => window.getChildByName<TextObjectTMP>("CounterText").getText();

        private static MeshAnimatorObject shard(BaseObject window, string name) => window.getChildByName<MeshAnimatorObject>(name);

        private static IEnumerable<MeshAnimatorObject> shards(BaseObject window)
        {
            // Looks up shard00 through shard63 and drops the names that do not exist, so only the
            // shards present in the window are returned (37 in the full puzzle).
            return Enumerable.Range(0, 64).Select(i => shard(window, "shard" + i.ToString("00"))).Where(s => s != null);
        }

        /// <summary>
        /// A subclass is needed to reach the static myBookInfoPopup from the test.
        /// </summary>
        public class BookProbe : BookWindow
        {
            public static MapInfoPopup popup => myBookInfoPopup;
        }
    }
}
