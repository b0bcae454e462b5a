namespace ni.tween.ease
{
    /// <summary>
    /// Ease group of the editor's default ease.
    /// </summary>
    public static class w
    {
        /// <summary>
        /// Quadratic in and out: slow at both ends.
        /// </summary>
        public static float A(float progress)
        {
            return progress < 0.5f ? 2 * progress * progress : 1 - 2 * (1 - progress) * (1 - progress);
        }
    }
}
