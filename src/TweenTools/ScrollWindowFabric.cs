/*
 * Object factory for ScrollWindow, passing false and true to its base constructor.
 */
using ni.game.based;

namespace TweenTools
{
    public class ScrollWindowFabric : BaseObjectFabric<GameUi.ScrollWindow>
    {
        public ScrollWindowFabric() : base(false, true)
        {
        }
    }
}
