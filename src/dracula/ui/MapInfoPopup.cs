using ni.game.based;
using UnityEngine;

namespace dracula.ui
{
    /// <summary>
    /// A popup that tells about a thing on the map, with a header and a text.
    /// </summary>
    public class MapInfoPopup : DisplayObject
    {
        private Material myHeaderMaterial;
        private Material myTextMaterial;
        private float myFadeSeconds;

        public void initialize(Material headerMaterial, Material textMaterial, float fadeSeconds)
        {
            myHeaderMaterial = headerMaterial;
            myTextMaterial = textMaterial;
            myFadeSeconds = fadeSeconds;
        }

        /// <summary>
        /// Hides the popup; immediately skips the fade, which is all the map windows ask for.
        /// </summary>
        public void hidePopup(bool immediately, int delayMilliseconds)
        {
            setActive(false);
        }
    }
}
