using ni.events;

namespace ni.game.gameresources.events
{
    /// <summary>
    /// Tells that a named game action happened.
    /// </summary>
    public class ActionEvent : AbstractEvent
    {
        public readonly string action;

        public ActionEvent(string action)
        {
            this.action = action;
        }
    }
}
