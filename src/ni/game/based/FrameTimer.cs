using System.Collections.Generic;
using b;

namespace ni.game.based
{
    /// <summary>
    /// Calls timers back once their time has passed in frames.
    /// </summary>
    public class FrameTimer
    {
        private readonly List<Timer> myTimers = new List<Timer>();

        /// <summary>
        /// The callback runs once, after milliseconds of frames; repeat and repeatCount are not
        /// taken here.
        /// </summary>
        public void addTimer(int milliseconds, ActionCallback callback, string name, bool repeat, int repeatCount)
        {
            myTimers.Add(new Timer { millisecondsLeft = milliseconds, callback = callback });
        }

        public void update(float seconds)
        {
            foreach (Timer timer in myTimers.ToArray())
            {
                timer.millisecondsLeft -= seconds * 1000;
                if (timer.millisecondsLeft <= 0)
                {
                    myTimers.Remove(timer);
                    timer.callback();
                }
            }
        }

        private class Timer
        {
            public float millisecondsLeft;
            public ActionCallback callback;
        }
    }
}
