namespace b
{
    /// <summary>
    /// Called when something happens to an object, such as its destruction.
    /// </summary>
    public delegate void HookHandler();

    /// <summary>
    /// Called when something is due or done, such as a timer or a comic.
    /// </summary>
    public delegate void ActionCallback();
}
