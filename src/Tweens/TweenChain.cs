/*
 * Runs a list of tween handles in order, stepping only the current one and rewinding each as it
 * begins. It calls each tween's finish callbacks when that tween ends and reports itself finished
 * once its index passes the last tween.
 */
using System.Collections.Generic;
using TweenTools;

namespace Tweens
{
    /// <summary>
    /// Runs its tweens one after another, each from its start.
    /// </summary>
    public class TweenChain : TweenHandle
    {
        private readonly List<TweenHandle> myTweens = new List<TweenHandle>();
        private int myIndex;
        private bool myCurrentBegun;

        public TweenChain(bool reusable) : base(reusable)
        {
        }

        public TweenChain(TweenHandle[] tweens, bool reusable) : base(reusable)
        {
            myTweens.AddRange(tweens);
        }

        /// <summary>
        /// Appends a tween.
        /// </summary>
        public void add(TweenHandle tween)
        {
            myTweens.Add(tween);
        }

        public List<TweenHandle> getTweens() => myTweens;

        public override void rewind()
        {
            myIndex = 0;
            myCurrentBegun = false;
        }

        /// <summary>
        /// Each call steps only the current tween with the whole delta, and time left over after a
        /// tween ends is not passed on. For example, with 1 s tweens a 1.5 s step ends the first,
        /// and the second starts on the next call. An empty chain returns true at once. The index
        /// moves before finish runs, so a callback already sees the next tween as current.
        /// </summary>
        internal override bool step(float seconds)
        {
            if (myIndex < myTweens.Count)
            {
                TweenHandle current = myTweens[myIndex];
                if (!myCurrentBegun)
                {
                    current.rewind();
                    myCurrentBegun = true;
                }

                if (current.step(seconds))
                {
                    myIndex++;
                    myCurrentBegun = false;
                    current.finish();
                }
            }

            return myIndex >= myTweens.Count;
        }
    }
}
