namespace TweenTools
{
    /// <summary>
    /// Maps a tween's progress (0 to 1) to the eased progress.
    /// </summary>
    public delegate float EaseDelegate(float progress);

    /// <summary>
    /// Applies a tweened value.
    /// </summary>
    public delegate void SetterDelegate(object value);

    /// <summary>
    /// Called when a tween finishes.
    /// </summary>
    public delegate void StateCallback();
}
