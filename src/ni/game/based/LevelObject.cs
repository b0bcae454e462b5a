namespace ni.game.based
{
    /// <summary>
    /// The level that is loaded.
    /// </summary>
    public class LevelObject
    {
        private static LevelObject myLoaded;
        private readonly int myLevelNum;

        private LevelObject(int levelNum)
        {
            myLevelNum = levelNum;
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
    }
}
