/*
 * Boot component for the game. Awake fills the shared AppInfo and GameServices slots and registers
 * object fabrics, a manuscript expression and two feature actions. Update steps the frame timer
 * and the tweens each frame, and the comic now playing is kept here for others to read.
 */
using b;
using dracula.logic.features;
using dracula.manuscript;
using dracula.ui;
using dracula.ui.d9windows;
using dracula.ui.extra;
using GameUi;
using ni.animation.mesh;
using ni.events;
using ni.game.based;
using ni.game.based.text;
using ni.game.based.ui;
using ni.game.gameresources;
using ni.game.logic;
using ni.game.logic.actions;
using ni.game.logic.craft;
using ni.manuscript;
using ni.sound;
using ni.ui;
using ni.utils.calc;
using ni.utils.str;
using TweenSetters;
using TweenTools;
using UnityEngine;

namespace dracula
{
    /// <summary>
    /// The boot component: sets up the game's services and fabrics on Awake, and drives the clock,
    /// the frame timer and the tweens each frame.
    /// </summary>
    public class BootManager : MonoBehaviour
    {
        private GameDataModel myGameDataModel;
        private Comics myPlayingComics;

        /// <summary>
        /// Services are created before any registration, so fabrics and actions registered
        /// afterwards can already reach them. The save data opens on Saves/save.json and the
        /// current player is named Player.
        /// </summary>
        private void Awake()
        {
            AppInfo.bootManager = this;
            AppInfo.eventManager = new EventManager();
            AppInfo.db = new SaveData("Saves/save.json");
            AppInfo.frameTimer = new FrameTimer();
            AppInfo.meshAnimationManager = new MeshAnimationManager();
            AppInfo.calculation = new Calculation();
            AppInfo.currentPlayer = Str.create("Player");
            GameServices.soundManager = new SoundManager();
            GameServices.stringsTable = new StringsTable();
            GameServices.craftManager = new CraftManager();
            myGameDataModel = new GameDataModel();
            BaseObjectFabric.register(new ScrollWindowFabric());
            // The windows and the tutorial box register with a layout flag of true, and the
            // building blocks and camera effects below use false. Every fabric registered through
            // register passes false as its first argument.
            register<BookWindow>(true);
            register<DrillWindow>(true);
            register<StonesWindow>(true);
            register<SingleGuideWindow>(true);
            register<FaceTutorialBox>(true);
            register<NISlideAreaNew>(false);
            register<CraftButton>(false);
            register<NIButton>(false);
            register<MeshAnimatorObject>(false);
            register<TextObjectTMP>(false);
            register<CartoonWaterEffect>(false);
            register<SunRaysEffect>(false);
            register<WaterShineEffect>(false);
            register<WaterSurfaceEffect>(false);
            Manuscript.registerExpression(new OpenFaceTutorialBox());
            ActionBase.registerAction(new TraderVariablesAction());
            ActionBase.registerAction(new ChangePartAction());
        }

        /// <summary>
        /// Delta time is read first, so the frame timer and TweenRunner, which reads
        /// GameServices.deltaTime, both step by this frame's value.
        /// </summary>
        private void Update()
        {
            GameServices.readDeltaTime();
            AppInfo.frameTimer.update(GameServices.deltaTime);
            TweenRunner.update();
        }

        public GameDataModel getGameDataModel()
        {
            return myGameDataModel;
        }

        /// <summary>
        /// Starts the comic: it becomes the one playing, and done is called.
        /// </summary>
        public void processComics(Comics comics, ActionCallback done)
        {
            // The comic stays the playing one until another is passed in, and done is called at
            // once, before this method returns; getPlayingComics returns null until the first
            // call.
            myPlayingComics = comics;
            done();
        }

        public Comics getPlayingComics()
        {
            return myPlayingComics;
        }

        private static void register<T>(bool hasLayout) where T : BaseObject, new()
        {
            BaseObjectFabric.register(new BaseObjectFabric<T>(false, hasLayout));
        }
    }
}
