using System.Collections.Generic;

namespace TweenTools
{
    /// <summary>
    /// Base of Tween and TweenChain: something TweenRunner steps by the frame's time until it
    /// finishes, then calls its finish callbacks.
    /// </summary>
    public abstract class TweenHandle
    {
        private readonly List<StateCallback> myCallbacks = new List<StateCallback>();

        internal readonly bool myReusable;

        internal bool myPaused;

        internal StateCallback myOnDestroy;

        /// <summary>
        /// A handle that is not reusable is destroyed when it finishes.
        /// </summary>
        protected TweenHandle(bool reusable)
        {
            myReusable = reusable;
        }

        /// <summary>
        /// Adds a finish callback.
        /// </summary>
        public void addFinishCallback(StateCallback callback)
        {
            myCallbacks.Add(callback);
        }

        /// <summary>
        /// Rewinds to the start.
        /// </summary>
        public abstract void rewind();

        /// <summary>
        /// Advances by seconds and applies the value; true once the end is reached.
        /// </summary>
        internal abstract bool step(float seconds);

        /// <summary>
        /// Stops stepping where it is, until the runner starts it again; complete, to jump to the
        /// end first, is not taken here.
        /// </summary>
        public void pause(bool complete)
        {
            myPaused = true;
        }

        /// <summary>
        /// Stops for good: leaves the runner, drops the callbacks and calls myOnDestroy; complete,
        /// to jump to the end first, is not taken here.
        /// </summary>
        public void destroy(bool complete)
        {
            TweenRunner.stop(this);
            myCallbacks.Clear();
            myOnDestroy?.Invoke();
        }

        /// <summary>
        /// Calls the finish callbacks.
        /// </summary>
        internal void finish()
        {
            foreach (StateCallback callback in myCallbacks.ToArray())
            {
                callback();
            }
        }
    }
}
