using ni.game.based;
using ni.utils.str;

namespace ni.ui
{
    /// <summary>
    /// The popup that tells about the loaded level before it starts; each of the level's variables
    /// gets its special highlight.
    /// </summary>
    public class LevelInfoPopup : UIWindowBase
    {
        protected override void onCreated()
        {
            base.onCreated();
            LevelObject.getLevelObject().getVariables().ForEach(addSpecialHighlight);
        }

        /// <summary>
        /// The plain popup has nothing special to highlight.
        /// </summary>
        protected virtual void addSpecialHighlight(Str varName)
        {
        }
    }
}
