using System;
using ni.animation.mesh;
using Tweens;
using UnityEngine;

namespace TweenTools
{
    public static class TweenFactory
    {
        private const float PulseSeconds = 0.8f;
        private const float PulseScale = 1.1f;

        /// <summary>
        /// Grows the animator's object to PulseScale and back, over and over until destroyed, which
        /// puts it back at its size; it runs at once when start is set.
        /// </summary>
        public static TweenHandle createPulse(MeshAnimator animator, bool start)
        {
            Transform transform = animator.transform;
            Vector3 scale = transform.localScale;
            Tween pulse = new Tween(PulseSeconds, 1, PulseScale, progress => (float) Math.Sin(Math.PI * progress),
                value => transform.localScale = new Vector3(scale.x * (float) value, scale.y * (float) value, scale.z), true);
            pulse.myOnDestroy = () => transform.localScale = scale;
            pulse.addFinishCallback(() =>
            {
                pulse.rewind();
                TweenRunner.start(pulse);
            });
            if (start)
            {
                TweenRunner.start(pulse);
            }

            return pulse;
        }
    }
}
