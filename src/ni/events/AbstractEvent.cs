namespace ni.events
{
    /// <summary>
    /// Base of the events that the event manager hands to the listeners of their type.
    /// </summary>
    public abstract class AbstractEvent
    {
    }
}
