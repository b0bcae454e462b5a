namespace ni.game.based
{
    /// <summary>
    /// Base of the objects that are shown on screen.
    /// </summary>
    public class DisplayObject : BaseObject
    {
    }
}
