/*
 * Checks the guide window's pages and background fill, and the face tutorial box's text. Each
 * guide test loads a level before creating a SingleGuideWindow, then reads the pages that its
 * NISlideAreaNew child holds. Creating a second window after loading level 2 shows that each
 * window takes its pages from the level loaded when it is created. The two face tutorial tests
 * reach the same OpenFaceTutorialBox expression in two ways: through Manuscript by name, and
 * through a prototype's create. Both then compare the shown text with FaceTutorialText.
 */
using dracula;
using dracula.manuscript;
using dracula.ui;
using dracula.ui.extra;
using ni.game.based;
using ni.game.based.text;
using ni.game.based.ui;
using ni.manuscript;
using ni.serialization;
using ni.ui;
using UnityEngine;
using Xunit;

namespace Program.Tests
{
    public class GuideTests
    {
        /// <summary>
        /// Both face tutorial tests expect this exact text in the box's "Text" child.
        /// </summary>
        private const string FaceTutorialText = "Tap a building to see what its workers need.";

        /// <summary>
        /// xUnit makes a new instance for each test, so this runs before every test and gives each
        /// one a cleared host and a single "Boot" object with a BootManager.
        /// </summary>
        public GuideTests()
        {
            Host.Clear();
            new GameObject("Boot").AddComponent<BootManager>();
        }

        [Fact]
        public void guideDressesItsFillAndSlidesTheLoadedLevelsPages()
        {
            LevelObject.loadLevel(1);
            SingleGuideWindow guide = BaseObject.createObject<SingleGuideWindow>();
            MeshAnimatorObject fill = guide.getChildByName<MeshAnimatorObject>("backgroundFill");
            Material material = fill.GetComponent<Renderer>().sharedMaterial;
            // The fill is rotated 45 degrees about z and is drawn with a white pixel texture
            // tinted by the _RGBT vector.
            Assert.Equal(45, fill.transform.rotation.eulerAngles.z);
            Assert.Equal("whitePixel", material.GetTexture("_MainTex").name);
            Assert.Equal(new Vector4(0.2706f, 0.2627f, 0.4784f, 1), material.GetVector("_RGBT"));
            // Level 1 yields two pages, and the comparison requires them in this order.
            Assert.Equal(new[] { "guide_build_1", "guide_build_2" }, guide.getChildByName<NISlideAreaNew>("NISlideAreaNew").getPages());
            // After the back click, Find returns null, so the window is removed from the scene
            // rather than just hidden.
            Host.Click(guide.getChildByName<NIButton>("backButton").gameObject);
            Assert.Null(GameObject.Find("SingleGuideWindow"));

            LevelObject.loadLevel(2);
            Assert.Equal(new[] { "guide_workers_1" }, BaseObject.createObject<SingleGuideWindow>().getChildByName<NISlideAreaNew>("NISlideAreaNew").getPages());
        }

        [Fact]
        public void guideWithoutBackgroundFillOpensAndALevelWithoutGuideHasNoPages()
        {
            // Level 3 is loaded so that the window finds no guide pages for it.
            LevelObject.loadLevel(3);
            JsonSerializer json = new JsonSerializer();
            // The window is built from JSON whose only child is the slide area, so there is no
            // "backgroundFill" child; creation must still succeed.
            JsonSerializer slider = json.addArray("children").addItem();
            slider.add("class", "NISlideAreaNew");
            slider.add("name", "NISlideAreaNew");
            SingleGuideWindow guide = BaseObject.createObject<SingleGuideWindow>(json);
            Assert.Empty(guide.getChildByName<NISlideAreaNew>("NISlideAreaNew").getPages());
        }

        [Fact]
        public void manuscriptRunsTheFaceTutorialBoxThatTheStartRegistered()
        {
            // The expression is looked up by its name, which the boot object's start is expected
            // to have registered.
            Manuscript.run("OpenFaceTutorialBox");
            Assert.Equal(FaceTutorialText, GameObject.Find("FaceTutorialBox").GetComponent<FaceTutorialBox>().getChildByName<TextObjectTMP>("Text").getText());
        }

        [Fact]
        public void createGivesAFreshExpressionThatShowsTheFaceTutorialText()
        {
            OpenFaceTutorialBox prototype = new OpenFaceTutorialBox();
            // create must return a new object of the same type, not the prototype itself; the two
            // asserts below check both.
            var expression = prototype.create();
            Assert.NotSame(prototype, expression);
            Assert.IsType<OpenFaceTutorialBox>(expression);
            expression.execute();
            Assert.Equal(FaceTutorialText, GameObject.Find("FaceTutorialBox").GetComponent<FaceTutorialBox>().getChildByName<TextObjectTMP>("Text").getText());
        }
    }
}
