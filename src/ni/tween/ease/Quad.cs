/*
 * Quadratic easing curves over progress from 0 to 1: In starts slow, and Out ends slow.
 */
namespace ni.tween.ease
{
    public static class Quad
    {
        public static float In(float progress)
        {
            return progress * progress;
        }

        public static float Out(float progress)
        {
            return 1 - (1 - progress) * (1 - progress);
        }
    }
}
