/*
 * Plays a sound when the window is created, wires its OK button to close it, and fires a
 * "messageGodBoxCreated" action event. Pressing OK plays a second sound and destroys the window.
 */
using ni.game.based.ui;
using ni.game.based;
using ni.game.gameresources.events;
using ni.ui;
using TweenTools;

namespace GameUi
{
    public class ScrollWindow : UIWindowBaseObject
    {
        protected override void onCreated()
        {
            base.onCreated();
            GameServices.soundManager.play("flying scrolls", false, 8);

            NIButton okButton = this.getChildByName<NIButton>("OK_btn");
            // Without an OK_btn child, the window gets no close handler.
            if (okButton != null)
            {
                okButton.addListener(OnOkPressed);
            }

            AppInfo.eventManager.fireEvent(new ActionEvent("messageGodBoxCreated"));
        }

        private void OnOkPressed(NIButtonBase button)
        {
            GameServices.soundManager.play("flying scrolls_1", false, 8);
            destroy();
        }
    }
}
