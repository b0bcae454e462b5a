using ni.utils.str;
using UnityEngine;

namespace ni.game.based.text
{
    public enum NITextAlignmentOptions
    {
        Left,
    }

    /// <summary>
    /// A text shown on screen, laid out in a RectTransform.
    /// </summary>
    public class TextObjectTMP : DisplayObject
    {
        /// <summary>
        /// Width of a character at scale 1: there are no font files here to measure with.
        /// </summary>
        private const float CharacterWidth = 0.15f;

        private string myText = "";
        private NITextAlignmentOptions myAlignment;
        private Str myFontStyle;

        private void Awake()
        {
            gameObject.AddComponent<RectTransform>();
        }

        /// <summary>
        /// Shows the text as given, without looking it up in the strings table.
        /// </summary>
        public void setTextAsIs(string text)
        {
            myText = text;
        }

        public string getText()
        {
            return myText;
        }

        public RectTransform getRectTransform()
        {
            return (RectTransform) transform;
        }

        public void setAlignment(NITextAlignmentOptions alignment)
        {
            myAlignment = alignment;
        }

        public void setFontStyle(Str fontStyle)
        {
            myFontStyle = fontStyle;
        }

        public Str getFontStyle()
        {
            return myFontStyle;
        }

        /// <summary>
        /// The width of the shown text in world units.
        /// </summary>
        public float getTextWidth()
        {
            return myText.Length * CharacterWidth * transform.localScale.x;
        }
    }
}
