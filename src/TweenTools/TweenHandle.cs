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
        public void A(StateCallback callback)
        {
            myCallbacks.Add(callback);
        }

        /// <summary>
        /// Rewinds to the start.
        /// </summary>
        public abstract void a();

        /// <summary>
        /// Advances by seconds and applies the value; true once the end is reached.
        /// </summary>
        internal abstract bool step(float seconds);

        /// <summary>
        /// Stops stepping; with complete, the end value is applied and the callbacks run first.
        /// </summary>
        public void pause(bool complete)
        {
            finishIf(complete);
            myPaused = true;
        }

        /// <summary>
        /// Stops for good: leaves the runner and drops the callbacks, after running them when
        /// complete.
        /// </summary>
        public void destroy(bool complete)
        {
            finishIf(complete);
            TweenRunner.a(this);
            myCallbacks.Clear();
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

        private void finishIf(bool complete)
        {
            if (complete)
            {
                while (!step(float.MaxValue))
                {
                }

                finish();
            }
        }
    }
}
