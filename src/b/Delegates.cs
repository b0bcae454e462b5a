namespace b
{
    /// <summary>
    /// Called when something happens to an object, such as its destruction.
    /// </summary>
    public delegate void HookHandler();
}
