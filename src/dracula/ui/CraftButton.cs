using ni.game.based;
using ni.serialization;
using TweenTools;

namespace dracula.ui
{
    /// <summary>
    /// The button that crafts recipes of one type ("craftRecipeType" in the scene JSON).
    /// </summary>
    public class CraftButton : MeshAnimatorObject
    {
        private int myCraftRecipeType;
        private TweenHandle myBlink;

        public int getCraftRecipeType()
        {
            return myCraftRecipeType;
        }

        /// <summary>
        /// Pulses the button until it is destroyed, to draw the eye; a blinking button is not
        /// started again.
        /// </summary>
        public void startBlinking()
        {
            if (myBlink == null)
            {
                myBlink = TweenFactory.createPulse(myMeshAnimator, true);
                addDestroyHandler(() => myBlink.destroy(false), this);
            }
        }

        protected override void _unSerializeImpl(JsonSerializer json, bool notifyCreated)
        {
            myCraftRecipeType = (int) json.getFloat("craftRecipeType", 0);
            base._unSerializeImpl(json, notifyCreated);
        }
    }
}
