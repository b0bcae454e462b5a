/*
 * Two event classes built on AbstractEvent: one carries no data and the other holds a Str message.
 */
namespace Tweens
{
    public class EmptyEvent : ni.events.AbstractEvent
    {
    }

    public class MessageEvent : ni.events.AbstractEvent
    {
        public ni.utils.str.Str Message;

        public MessageEvent(ni.utils.str.Str message)
        {
            Message = message;
        }
    }
}
