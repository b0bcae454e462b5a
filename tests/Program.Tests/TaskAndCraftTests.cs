/*
 * Checks how TaskDisplay shows a bound task, and how CraftHighlightPopup makes craft buttons
 * blink. The constructor adds a boot object, records ActionEvents and creates one display. Each
 * task test binds a Task whose SubCondition watches myWood, then changes that value, and the
 * display reacts without further calls. The strike line comes from the private completeLine field.
 * Its growth and the "updateTasksPanel" action are checked against 0.25 s frames.
 */
using System.Collections.Generic;
using System.Linq;
using dracula;
using GameUi;
using ni.game.based;
using ni.game.based.text;
using ni.game.gameresources.events;
using ni.game.logic;
using ni.serialization;
using ni.utils.calc;
using ni.utils.str;
using Popups;
using UnityEngine;
using Xunit;

namespace Program.Tests
{
    public class TaskAndCraftTests
    {
        private readonly List<string> myActions = new List<string>();
        /// <summary>
        /// The watched value starts at 2. Every collectWood task targets 10, so setValue alone
        /// moves the task between incomplete and complete.
        /// </summary>
        private readonly CalcVarBase myWood = new CalcVarBase(Str.create("wood"), 2);
        private readonly TaskDisplay myDisplay;

        public TaskAndCraftTests()
        {
            Host.Clear();
            new GameObject("Boot").AddComponent<BootManager>();
            AppInfo.eventManager.addListener<ActionEvent>(e => myActions.Add(e.action));
            myDisplay = BaseObject.createObject<TaskDisplay>();
        }

        [Fact]
        public void taskLineFollowsProgressThenStrikesThroughWhenComplete()
        {
            // With ">=", an incomplete task shows value/target such as "2/10". Once complete, it
            // shows only the target, "10", and the strike line appears.
            myDisplay.BindTask(collectWood(">="));
            Assert.Equal("Collect wood 2/10", text());
            myWood.setValue(7);
            Assert.Equal("Collect wood 7/10", text());
            Assert.False(strike().gameObject.activeSelf);

            myWood.setValue(10);
            Assert.Equal("Collect wood 10", text());
            Assert.True(strike().gameObject.activeSelf);
            // On completion the text also switches to this font style.
            Assert.Equal("BrushtypeSemiboldNormalLightGreen28_UnderlayDarkBlue", myDisplay.getChildByName<TextObjectTMP>("TaskText").getFontStyle().String);
            // The strike line grows to the text width plus 0.1. After 0.25 s it is at 0.505 of
            // that width, after 0.5 s at full width, and only then is "updateTasksPanel" sent.
            float fullWidth = myDisplay.getChildByName<TextObjectTMP>("TaskText").getTextWidth() + 0.1f;
            Host.Frame(0.25f);
            Assert.Equal(fullWidth * 0.505f, strike().transform.localScale.x, 4);
            Assert.Empty(myActions);
            Host.Frame(0.25f);
            Assert.Equal(fullWidth, strike().transform.localScale.x, 4);
            Assert.Equal(new[] { "updateTasksPanel" }, myActions);
            // The panel width is the text width plus 0.5.
            Assert.Equal(myDisplay.getChildByName<TextObjectTMP>("TaskText").getTextWidth() + 0.5f, myDisplay.GetPanelWidth());
        }

        [Fact]
        public void secondCompletionReplaysTheCachedShowTweenOnce()
        {
            myDisplay.BindTask(collectWood(">="));
            // Completes the task, lets the first animation finish, and then drops below the
            // target, which must hide the strike line.
            myWood.setValue(10);
            frames(3);
            myWood.setValue(1);
            Assert.False(strike().gameObject.activeSelf);
            // Completing the task again replays the growth with the same timing and sends one more
            // action, two in total.
            myWood.setValue(12);
            float fullWidth = myDisplay.getChildByName<TextObjectTMP>("TaskText").getTextWidth() + 0.1f;
            Host.Frame(0.25f);
            Assert.Equal(fullWidth * 0.505f, strike().transform.localScale.x, 4);
            frames(2);
            Assert.Equal(new[] { "updateTasksPanel", "updateTasksPanel" }, myActions);
        }

        [Fact]
        public void otherConditionsShowTheTargetAndRebindingStopsOldUpdates()
        {
            // With "<=", the text shows only the target, even while the value is below it.
            myDisplay.BindTask(collectWood("<="));
            myWood.setValue(5);
            Assert.Equal("Collect wood 10", text());

            // Rebinding must detach the old task: later wood changes neither alter the new text
            // nor show the strike line.
            myDisplay.BindTask(new Task(Str.create("task_build_house"), new SubCondition(new CalcVarBase(Str.create("houses"), 0), ">=", 1)));
            Assert.Equal("Build a house", text());
            myWood.setValue(20);
            Assert.Equal("Build a house", text());
            Assert.False(strike().gameObject.activeSelf);
        }

        /// <summary>
        /// At level 5 only button 0, whose craftRecipeType is 0, blinks; at level 1 none does.
        /// </summary>
        [Theory]
        [InlineData(5, new[] { true, false, false })]
        [InlineData(1, new[] { false, false, false })]
        public void levelInfoPopupBlinksTheCraftButtonOfAnAvailableRecipe(int level, bool[] blinking)
        {
            JsonSerializer panel = new JsonSerializer();
            JsonSerializer.Array buttons = panel.addArray("children");
            for (int i = 0; i < 3; i++)
            {
                JsonSerializer button = buttons.addItem();
                button.add("class", "CraftButton");
                button.add("name", "CraftButton" + i);
                button.add("craftRecipeType", i);
            }

            // The buttons exist before the level and the popup, and they are found later by name
            // through GameObject.Find.
            DisplayObject panelObject = BaseObject.createObject<DisplayObject>(panel);
            LevelObject.loadLevel(level);
            BaseObject.createObject<CraftHighlightPopup>();
            Host.Frame(0.25f);
            Transform[] transforms = Enumerable.Range(0, 3).Select(i => GameObject.Find("CraftButton" + i).transform).ToArray();
            Assert.Equal(blinking, transforms.Select(t => t.localScale.x != 1));

            // A second popup must not stack the pulse. Over 2 s of 0.05 s frames, button 0's scale
            // stays between 1 and about 1.1.
            BaseObject.createObject<CraftHighlightPopup>();
            List<float> scales = new List<float>();
            for (int i = 0; i < 40; i++)
            {
                Host.Frame(0.05f);
                scales.Add(transforms[0].localScale.x);
            }

            Assert.InRange(scales.Max(), 1, 1.1001f);
            // Destroying the panel and running one frame must leave every button at scale 1.
            panelObject.destroy();
            Host.Frame(0.1f);
            Assert.All(transforms, t => Assert.Equal(1, t.localScale.x));
        }

        private Task collectWood(string op)
        {
            // The key "task_collect_wood" is expected to show as "Collect wood".
            return new Task(Str.create("task_collect_wood"), new SubCondition(myWood, op, 10));
        }

        private string text() => myDisplay.getChildByName<TextObjectTMP>("TaskText").getText();

        private MeshAnimatorObject strike()
        {
            // completeLine is a private instance field, so it is read through reflection.
            return (MeshAnimatorObject) typeof(TaskDisplay).GetField("completeLine", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(myDisplay);
        }

        private static void frames(int count)
        {
            for (int i = 0; i < count; i++)
            {
                Host.Frame(0.25f);
            }
        }
    }
}
