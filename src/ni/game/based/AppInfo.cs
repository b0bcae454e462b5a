using dracula;
using ni.animation.mesh;
using ni.events;
using ni.utils.calc;
using ni.utils.str;

namespace ni.game.based
{
    /// <summary>
    /// The game's services, set up by the boot component.
    /// </summary>
    public static class AppInfo
    {
        public static EventManager eventManager;
        public static SaveData db;
        public static FrameTimer frameTimer;
        public static MeshAnimationManager meshAnimationManager;
        public static Calculation calculation;
        internal static BootManager bootManager;
        internal static Str currentPlayer;

        /// <summary>
        /// The name of the player whose progress is played.
        /// </summary>
        public static Str getCurrentPlayer()
        {
            return currentPlayer;
        }

        public static BootManager getBootManager()
        {
            return bootManager;
        }

        /// <summary>
        /// Keeps an object for the whole game, under the boot object.
        /// </summary>
        public static void addObject(BaseObject gameObject)
        {
            gameObject.transform.parent = bootManager.transform;
        }
    }
}
