using ni.game.based;

namespace ni.game.logic
{
    /// <summary>
    /// The player's progress through the levels, as the saved data records it.
    /// </summary>
    public static class LogicHelper
    {
        /// <summary>
        /// Extra levels are numbered on from the last main level, 51.
        /// </summary>
        public const int FIRST_EXTRA_LEVEL = 52;

        public static void setLevelPassed(int level)
        {
            AppInfo.db.setBool("LEVEL_PASSED_" + level, true);
        }

        /// <summary>
        /// The first main level not passed; FIRST_EXTRA_LEVEL once all are.
        /// </summary>
        public static int getFirstNotPassedLevel()
        {
            return getFirstNotPassed(1, FIRST_EXTRA_LEVEL);
        }

        public static int getFirstNotPassedExtraLevel()
        {
            return getFirstNotPassed(FIRST_EXTRA_LEVEL, int.MaxValue);
        }

        private static int getFirstNotPassed(int level, int end)
        {
            while (level < end && AppInfo.db.getBool("LEVEL_PASSED_" + level, false))
            {
                level++;
            }

            return level;
        }
    }
}
