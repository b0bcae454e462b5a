using System.Collections.Generic;

namespace TweenTools
{
    /// <summary>
    /// Steps every running tween by the frame's time.
    /// </summary>
    public static class TweenRunner
    {
        private static readonly List<TweenHandle> myRunning = new List<TweenHandle>();

        public static void start(TweenHandle tween)
        {
            tween.myPaused = false;
            if (!myRunning.Contains(tween))
            {
                myRunning.Add(tween);
            }
        }

        /// <summary>
        /// Stops a tween where it is.
        /// </summary>
        public static void stop(TweenHandle tween)
        {
            myRunning.Remove(tween);
        }

        /// <summary>
        /// Steps the running tweens by the delta that GameServices.readDeltaTime read; a tween that
        /// reaches its end leaves the runner, calls its finish callbacks and, unless reusable, is
        /// destroyed.
        /// </summary>
        public static void update()
        {
            foreach (TweenHandle tween in myRunning.ToArray())
            {
                if (!tween.myPaused && myRunning.Contains(tween) && tween.step(GameServices.deltaTime))
                {
                    myRunning.Remove(tween);
                    tween.finish();
                    if (!tween.myReusable)
                    {
                        tween.destroy(false);
                    }
                }
            }
        }
    }
}
