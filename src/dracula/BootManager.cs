using GameUi;
using ni.events;
using ni.game.based;
using ni.sound;
using ni.ui;
using TweenTools;
using UnityEngine;

namespace dracula
{
    /// <summary>
    /// The boot component: sets up the game's services and fabrics on Awake, and drives the clock
    /// and the tweens each frame.
    /// </summary>
    public class BootManager : MonoBehaviour
    {
        private void Awake()
        {
            AppInfo.eventManager = new EventManager();
            GameServices.aem = new SoundManager();
            BaseObjectFabric.register(new ScrollWindowFabric());
            BaseObjectFabric.register(new BaseObjectFabric<NIButton>(false, false));
            BaseObjectFabric.register(new BaseObjectFabric<CartoonWaterEffect>(false, false));
            BaseObjectFabric.register(new BaseObjectFabric<SunRaysEffect>(false, false));
            BaseObjectFabric.register(new BaseObjectFabric<WaterShineEffect>(false, false));
            BaseObjectFabric.register(new BaseObjectFabric<WaterSurfaceEffect>(false, false));
        }

        private void Update()
        {
            GameServices.j();
            TweenRunner.update();
        }
    }
}
