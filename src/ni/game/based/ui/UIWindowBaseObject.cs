namespace ni.game.based.ui
{
    /// <summary>
    /// Base of the windows; a window's fabric reads its children from its layout.
    /// </summary>
    public class UIWindowBaseObject : DisplayObject
    {
    }
}
