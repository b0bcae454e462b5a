using dracula;
using ni.animation.mesh;
using ni.events;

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
        internal static BootManager bootManager;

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
