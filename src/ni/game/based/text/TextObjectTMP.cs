namespace ni.game.based.text
{
    /// <summary>
    /// A text shown on screen.
    /// </summary>
    public class TextObjectTMP : DisplayObject
    {
        private string myText = "";

        /// <summary>
        /// Shows the text as given, without looking it up in the string table.
        /// </summary>
        public void setTextAsIs(string text)
        {
            myText = text;
        }

        public string getText()
        {
            return myText;
        }
    }
}
