using System.Collections.Generic;
using System.Linq;
using d;
using dracula;
using dracula.logic;
using ni.animation.mesh;
using ni.game.based;
using ni.game.based.text;
using ni.game.logic;
using ni.game.logic.actions;
using ni.game.logic.features;
using ni.serialization;
using ni.utils;
using ni.utils.str;
using TweenSetters;
using UnityEngine;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// Tests for feature actions and the helpers in DraculaLogicHelper. Each test starts with the
    /// host cleared, a boot manager, level 7 loaded, and a tavern whose parts are, in this order,
    /// door, door_open and roof.
    /// </summary>
    public class ActionTests
    {
        private readonly MeshAnimatorObject myTavern;

        public ActionTests()
        {
            Host.Clear();
            new GameObject("Boot").AddComponent<BootManager>();
            LevelObject.loadLevel(7);
            // The part order is relied on: parts()[2] is the roof.
            myTavern = BaseObject.createObject<MeshAnimatorObject>(JsonSerializer.parse(
                "{ \"parts\": [ { \"name\": \"door\" }, { \"name\": \"door_open\" }, { \"name\": \"roof\" } ] }"));
        }

        /// <summary>
        /// On level 7 the trade changes traderCoins to 25. On level 8 the action's own expression
        /// gold=gold+1 runs instead, so the expected 1 means gold starts at 0 there.
        /// </summary>
        [Theory]
        [InlineData(7, "traderCoins", 25)]
        [InlineData(8, "gold", 1)]
        public void traderActionTakesTheLevelStringElseItsJson(int level, string changed, int value)
        {
            LevelObject.loadLevel(level);
            FeatureBase trade = feature("{ \"type\": \"changeVariables\", \"customVar\": \"traderGoods\", \"expressions\": \"gold=gold+1\" }");
            // Single() requires the feature to hold exactly one changeVariables action, and the
            // customVar must make it a TraderVariablesAction.
            ChangeVariablesAction action = Assert.IsType<TraderVariablesAction>(trade.getActionsByType(SystemStrings.str_changeVariables).Single());
            Assert.Equal(new[] { changed }, action.getVariables().Select(v => v.getName().String));
            bool done = false;
            // There is no entity here. The completion callback must fire before process returns,
            // because done is checked on the next line.
            trade.process(null, () => done = true);
            Assert.True(done);
            Assert.Equal(value, AppInfo.calculation.getVariableValueAsInt(Str.create(changed)));
        }

        /// <summary>
        /// With an exact name only "door" matches. Otherwise "door_open" matches too, and "roof"
        /// never does. The matched parts get the "open" sequence, are hidden, and play at a random
        /// rate between 10 and 20 frames per second.
        /// </summary>
        [Theory]
        [InlineData(true, new[] { "door" })]
        [InlineData(false, new[] { "door", "door_open" })]
        public void changePartSwitchesTheMatchingPartsAtARandomRate(bool exactName, string[] changed)
        {
            // bool.ToString gives "True", so it is lowered to make a valid JSON literal.
            process("{ \"type\": \"ChangePartAction\", \"partName\": \"door\", \"sequence\": \"open\", \"searchFoolName\": " + exactName.ToString().ToLower()
                + ", \"randomFPS\": true, \"show\": false }");
            Assert.Equal(changed, parts().Where(p => p.getSequence() == Str.create("open")).Select(p => p.name));
            Assert.Equal(changed, parts().Where(p => !p.gameObject.activeSelf).Select(p => p.name));
            Assert.All(parts().Where(p => changed.Contains(p.name)), p => Assert.InRange(p.getSequenceFPS(Str.create("open")), 10, 20));
        }

        [Fact]
        public void changePartWithoutSequenceOnlyShowsAndFailedConditionsChangeNothing()
        {
            // The roof is hidden first so the test can see that an action with no sequence makes
            // it visible.
            parts()[2].setActive(false);
            process("{ \"type\": \"ChangePartAction\", \"partName\": \"roof\" }");
            Assert.True(parts()[2].gameObject.activeSelf);
            Assert.Null(parts()[2].getSequence());

            // The storms condition fails, so neither the hide nor the "fall" sequence may be
            // applied.
            process("{ \"type\": \"ChangePartAction\", \"partName\": \"roof\", \"sequence\": \"fall\", \"show\": false, "
                + "\"conditions\": [ { \"variable\": \"storms\", \"op\": \">=\", \"value\": 1 } ] }");
            Assert.True(parts()[2].gameObject.activeSelf);
            Assert.Null(parts()[2].getSequence());
        }

        /// <summary>
        /// The times come from level 7, which the constructor loads. Each boundary belongs to the
        /// lower result: 120 seconds already gives two stars and 300 gives none.
        /// </summary>
        [Theory]
        [InlineData(119, 3)]
        [InlineData(120, 2)]
        [InlineData(299, 1)]
        [InlineData(300, 0)]
        public void starsComeFromTheLevelsThreeTimes(int seconds, int stars)
        {
            Assert.Equal(stars, DraculaLogicHelper.getLevelStarsAmount(seconds, LevelObject.getLevelObject()));
        }

        [Fact]
        public void changedVariablesAndPurchasedGoodsComeFromTheFeatures()
        {
            GameObjectDescriptor descriptor = new GameObjectDescriptor(JsonSerializer.parse(@"{ ""features"": [
                { ""name"": ""trade"", ""actions"": [ { ""type"": ""changeVariables"", ""expressions"": ""wood=wood+2; gold=gold+5"" } ] },
                { ""name"": ""work"", ""class"": ""ActorWorkFeature"",
                  ""returnedToBase"": { ""actions"": [ { ""type"": ""changeVariables"", ""expressions"": ""bread=bread+3"" } ] } } ] }"));
            // Without a filter, the first variable in expression order is returned. The filter
            // picks gold, which comes second. An unknown feature name gives null.
            Assert.Equal("wood", DraculaLogicHelper.getFirstChangedVariable(descriptor, Str.create("trade")).getName().String);
            Assert.Equal("gold", DraculaLogicHelper.getFirstChangedVariable(descriptor, Str.create("trade"), Str.create("gold")).getName().String);
            Assert.Null(DraculaLogicHelper.getFirstChangedVariable(descriptor, Str.create("fish")));
            // The purchased quantity is the current value of the variable that the work feature's
            // returnedToBase action changes, so bread at 12 gives 12. A null feature gives 0.
            AppInfo.calculation.getVariable(Str.create("bread")).setValue(12);
            Assert.Equal(12, DraculaLogicHelper.getPurchasedGoodsQuantity((ActorWorkFeature) descriptor.getFeature(Str.create("work"))));
            Assert.Equal(0, DraculaLogicHelper.getPurchasedGoodsQuantity(null));
        }

        [Fact]
        public void entityHelpersReadTheBlackboardAndTheRole()
        {
            Entity house = entity("building", "girl_home_2");
            house.addComponent(EntityUtils.str_blackboard, new Dictionary<Str, object> { { DraculaStrings.str_arrivedActorsCount, 3 } });
            Assert.Equal(3, DraculaLogicHelper.getWorkersAmountInBuilding(house));
            // The upgrade level is the first number in the role. "x_1_y_2" gives 1, not 2, and a
            // role without a number gives 0.
            Assert.Equal(2, DraculaLogicHelper.getUpgradeLevel(house));
            Assert.Equal(0, DraculaLogicHelper.getUpgradeLevel(entity("actor", "worker")));
            Assert.Equal(new[] { 1, 3, 0 }, new[] { "x_1_y_2", "home_3", "house" }.Select(role => DraculaLogicHelper.getUpgradeLevel(Str.create(role))));

            // 200 draws make it all but certain that every idle sequence of a worker appears. Only
            // the distinct set is compared. A building has no idle sequences and gives null.
            HashSet<Str> idles = new HashSet<Str>(Enumerable.Range(0, 200).Select(i => DraculaLogicHelper.getRandomIdleSequence(entity("actor", "worker"))));
            Assert.Equal(new[] { "idle0", "idle1", "work5" }, idles.Select(s => s.String).OrderBy(s => s));
            Assert.Null(DraculaLogicHelper.getRandomIdleSequence(house));
        }

        [Fact]
        public void playerFlagsVariablesAndCoinsAreThePlayersOwn()
        {
            string player = AppInfo.getCurrentPlayer().String;
            // Flags are keyed by the current player's name. The same key under another player must
            // not count.
            AppInfo.db.setBool("Other_SHOP_ITEM_PURCHASED_2", true);
            Assert.False(DraculaLogicHelper.isShopItemPurchased(2));
            AppInfo.db.setBool(player + "_SHOP_ITEM_PURCHASED_2", true);
            AppInfo.db.setBool(player + "_EVIDENCE_FOUND_4", true);
            AppInfo.db.setBool(player + "_CRIMINAL_TAG_FOUND_1", true);
            Assert.True(DraculaLogicHelper.isShopItemPurchased(2) && DraculaLogicHelper.isEvidenceFound("4") && DraculaLogicHelper.isCriminalTagFound(1));
            Assert.False(DraculaLogicHelper.isCriminalTagWasShown(1));
            DraculaLogicHelper.setCriminalTagShown(1);
            Assert.True(DraculaLogicHelper.isCriminalTagWasShown(1));

            // The values are stored as floats and read back as ints.
            AppInfo.calculation.getVariable(Str.create("evidence3")).setValue(4f);
            AppInfo.calculation.getVariable(Str.create("criminalTag2")).setValue(1f);
            Assert.Equal((4, 1), (DraculaLogicHelper.getEvidenceVariableValue(3), DraculaLogicHelper.getCriminalTagVariableValue(2)));

            AppInfo.db.setInt(player + "_SHOP_POINTS", 1250);
            TextObjectTMP coins = BaseObject.createObject<TextObjectTMP>();
            DraculaLogicHelper.setTotalCoinsText(coins);
            Assert.Equal("1250", coins.getText());
        }

        /// <summary>
        /// Wraps one action's JSON into the actions array of a new feature.
        /// </summary>
        private static FeatureBase feature(string action)
        {
            return FeatureBase.createFromJson(JsonSerializer.parse("{ \"actions\": [ " + action + " ] }"));
        }

        /// <summary>
        /// Runs against the tavern's entity and requires completion to be reported synchronously.
        /// </summary>
        private void process(string action)
        {
            bool done = false;
            feature(action).process(myTavern.getEntity(), () => done = true);
            Assert.True(done);
        }

        private List<MeshAnimator> parts()
        {
            // Returns the parts in JSON order, which the index-based asserts depend on.
            return myTavern.myMeshAnimator.getParts().Select(p => (MeshAnimator) p.mySequencePart).ToList();
        }

        private static Entity entity(string roleType, string role)
        {
            Entity entity = new Entity();
            entity.addComponent(GameObjectDescriptor.componentType, new GameObjectDescriptor(JsonSerializer.parse("{ \"roleType\": \"" + roleType + "\", \"role\": \"" + role + "\" }")));
            return entity;
        }
    }
}
