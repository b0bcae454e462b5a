using System.Collections.Generic;
using ni.serialization;
using ni.utils.str;

namespace ni.game.based
{
    /// <summary>
    /// The level that is loaded, with its data from Resources/Levels/Level&lt;number&gt;.
    /// </summary>
    public class LevelObject
    {
        private static LevelObject myLoaded;
        private readonly int myLevelNum;
        private readonly JsonSerializer myData;

        private LevelObject(int levelNum)
        {
            myLevelNum = levelNum;
            myData = JsonSerializer.createFromTextFile("Levels/", "Level" + levelNum, false) ?? new JsonSerializer();
        }

        /// <summary>
        /// Loads the level: it becomes the one getLevelObject gives.
        /// </summary>
        public static LevelObject loadLevel(int levelNum)
        {
            return myLoaded = new LevelObject(levelNum);
        }

        public static LevelObject getLevelObject()
        {
            return myLoaded;
        }

        public int getLevelNum()
        {
            return myLevelNum;
        }

        /// <summary>
        /// A string the level keeps under key; empty when it has none.
        /// </summary>
        public Str getLevelString(Str key)
        {
            return myData.getStr(key.String);
        }

        /// <summary>
        /// The time, in seconds, that a level must be finished under for three stars.
        /// </summary>
        public int getLevel3StarsTime()
        {
            return (int) myData.getFloat("level3StarsTime", 0);
        }

        public int getLevel2StarsTime()
        {
            return (int) myData.getFloat("level2StarsTime", 0);
        }

        public int getLevel1StarsTime()
        {
            return (int) myData.getFloat("level1StarsTime", 0);
        }

        /// <summary>
        /// The names of the variables the level plays with.
        /// </summary>
        public List<Str> getVariables()
        {
            List<Str> variables = new List<Str>();
            JsonSerializer.Array items = myData.getArray("variables");
            for (int i = 0; items != null && i < items.size(); i++)
            {
                variables.Add(items.getItem(i).getStr("name"));
            }

            return variables;
        }
    }
}
