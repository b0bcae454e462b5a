namespace TweenTools
{
    public static class EaseFunctions
    {
        /// <summary>
        /// Linear: the progress as it is.
        /// </summary>
        public static float Linear(float progress)
        {
            return progress;
        }
    }
}
