using ni.game.based.text;
using ni.ui;
using ni.utils.str;
using TweenTools;

namespace ni.manuscript.expressions.functions
{
    /// <summary>
    /// Opens a message window that shows the text kept for its key; the subclass makes the window.
    /// </summary>
    public abstract class OpenTutorialBox : IManuscriptExpression
    {
        private readonly Str myKey;

        protected UIWindowBase myMessageWindow;

        protected OpenTutorialBox(string key)
        {
            myKey = Str.create(key);
        }

        public abstract IManuscriptExpression create();

        protected abstract void createMessageBox();

        public void execute()
        {
            createMessageBox();
            myMessageWindow.getChildByName<TextObjectTMP>("Text").setTextAsIs(GameServices.stringsTable.getText(myKey));
        }
    }
}
