namespace ni.game.logic.actions
{
    /// <summary>
    /// Called when an action or a click has been handled.
    /// </summary>
    public delegate void CompletionCallback();
}
