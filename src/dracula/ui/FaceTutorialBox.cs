using ni.ui;

namespace dracula.ui
{
    /// <summary>
    /// A tutorial message beside a character's face, as its layout shows.
    /// </summary>
    public class FaceTutorialBox : UIWindowBase
    {
    }
}
