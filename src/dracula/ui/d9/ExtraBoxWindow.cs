using ni.game.based;
using ni.game.based.ui;
using ni.ui;

namespace dracula.ui.d9
{
    /// <summary>
    /// A window of the extras box; its back button shows only once it is told to close the window.
    /// </summary>
    public class ExtraBoxWindow : UIWindowBase
    {
        protected override void onCreated()
        {
            base.onCreated();
            myBackButtonMesh?.setActive(false);
        }

        /// <summary>
        /// Fills the slider with the guide pages of the level; window is the one the slider is in.
        /// </summary>
        protected void showGuideForLevel(int level, UIWindowBase window, NISlideAreaNew slider)
        {
            slider.setPages(AppInfo.getBootManager().getGameDataModel().getGuidePages(level));
        }

        protected void setBackButtonCloseWindow()
        {
            myBackButtonMesh?.setActive(true);
        }
    }
}
