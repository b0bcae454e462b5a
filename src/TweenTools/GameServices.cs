using ni.game.logic;
using ni.game.logic.craft;
using ni.sound;
using UnityEngine;

namespace TweenTools
{
    /// <summary>
    /// The game's shared services.
    /// </summary>
    public static class GameServices
    {
        public static SoundManager soundManager;

        public static StringsTable stringsTable;

        public static CraftManager craftManager;

        /// <summary>
        /// The frame's delta time, as readDeltaTime last read it.
        /// </summary>
        internal static float deltaTime;

        /// <summary>
        /// Reads the frame's delta time, which TweenRunner.update then steps by.
        /// </summary>
        public static void readDeltaTime()
        {
            deltaTime = Time.deltaTime;
        }
    }
}
