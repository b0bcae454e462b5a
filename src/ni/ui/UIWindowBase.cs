using ni.game.based;
using ni.game.based.ui;

namespace ni.ui
{
    /// <summary>
    /// A window with an optional back button ("backButton") and logo ("logo") in its layout; a
    /// back-button click goes to processBackButtonPress, which closes the window.
    /// </summary>
    public class UIWindowBase : UIWindowBaseObject
    {
        protected NIButton myBackButtonMesh;
        protected DisplayObject myLogo;

        protected override void onCreated()
        {
            base.onCreated();
            myBackButtonMesh = getChildByName<NIButton>("backButton");
            myLogo = getChildByName<DisplayObject>("logo");
            if (myBackButtonMesh != null)
            {
                myBackButtonMesh.addListener(button => processBackButtonPress(button.name));
                setBackButtonPosition();
            }

            setLogoPosition();
        }

        /// <summary>
        /// The back button stays where the layout puts it, unless a window moves it.
        /// </summary>
        protected virtual void setBackButtonPosition()
        {
        }

        /// <summary>
        /// The logo stays where the layout puts it, unless a window moves it.
        /// </summary>
        protected virtual void setLogoPosition()
        {
        }

        protected virtual void processBackButtonPress(string buttonAction)
        {
            destroy();
        }
    }
}
