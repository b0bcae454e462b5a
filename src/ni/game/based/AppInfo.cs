using ni.events;

namespace ni.game.based
{
    /// <summary>
    /// The game's services, set up by the boot component.
    /// </summary>
    public static class AppInfo
    {
        public static EventManager eventManager;
    }
}
