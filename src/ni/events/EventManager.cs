/*
 * Keeps a list of listeners per event type; firing calls, in adding order, only those added under
 * the exact type T, so listeners of a base type are not called when T is a subclass.
 */
using System;
using System.Collections.Generic;

namespace ni.events
{
    /// <summary>
    /// Hands each fired event to the listeners of its type.
    /// </summary>
    public class EventManager
    {
        private readonly Dictionary<Type, List<Delegate>> myListeners = new Dictionary<Type, List<Delegate>>();

        public void addListener<T>(Action<T> listener) where T : AbstractEvent
        {
            if (!myListeners.TryGetValue(typeof(T), out List<Delegate> listeners))
            {
                myListeners[typeof(T)] = listeners = new List<Delegate>();
            }

            listeners.Add(listener);
        }

        public void fireEvent<T>(T firedEvent) where T : AbstractEvent
        {
            if (myListeners.TryGetValue(typeof(T), out List<Delegate> listeners))
            {
                // The copy lets a listener add others mid-fire; those first hear the next event.
                new List<Delegate>(listeners).ForEach(listener => ((Action<T>) listener)(firedEvent));
            }
        }
    }
}
