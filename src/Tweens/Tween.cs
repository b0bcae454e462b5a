/*
 * Moves one float between a start and a finish value through an ease over a fixed duration,
 * passing each value to a setter. TweenRunner or a TweenChain calls step with elapsed seconds, and
 * rewind resets it.
 */
using System;
using TweenTools;

namespace Tweens
{
    /// <summary>
    /// Moves one float from start to finish over duration seconds through an ease, handing each
    /// value to the setter.
    /// </summary>
    public class Tween : TweenHandle
    {
        private readonly float myDuration;
        private readonly float myStart;
        private readonly float myFinish;
        private readonly EaseDelegate myEase;
        private readonly SetterDelegate mySetter;
        private float myElapsed;

        public Tween(float duration, float start, float finish, EaseDelegate ease, SetterDelegate setter, bool reusable) : base(reusable)
        {
            myDuration = duration;
            myStart = start;
            myFinish = finish;
            myEase = ease;
            mySetter = setter;
        }

        public float getDuration() => myDuration;

        public float getStartValue() => myStart;

        public float getFinishValue() => myFinish;

        public SetterDelegate getSetter() => mySetter;

        public EaseDelegate getEase() => myEase;

        public override void rewind()
        {
            myElapsed = 0;
        }

        internal override bool step(float seconds)
        {
            // Elapsed is clamped at the duration, so an overshooting step lands exactly on the
            // eased end. For example, with duration 2, start 0, finish 10 and a linear ease, a 0.5
            // s step gives progress 0.25 and sets 2.5. A zero duration uses progress 1 and
            // finishes on the first step.
            myElapsed = Math.Min(myElapsed + seconds, myDuration);
            float progress = myDuration > 0 ? myElapsed / myDuration : 1;
            mySetter(myStart + (myFinish - myStart) * myEase(progress));
            return myElapsed >= myDuration;
        }
    }
}
