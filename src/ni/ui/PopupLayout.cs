using UnityEngine;

namespace ni.ui
{
    /// <summary>
    /// The text materials that popups share.
    /// </summary>
    public static class PopupLayout
    {
        private static readonly Material myHeaderMaterial = new Material(Shader.Find("ni/Text")) { name = "PopupHeader" };
        private static readonly Material myTextMaterial = new Material(Shader.Find("ni/Text")) { name = "PopupText" };

        public static Material getHeaderMaterial()
        {
            return myHeaderMaterial;
        }

        public static Material getTextMaterial()
        {
            return myTextMaterial;
        }
    }
}
