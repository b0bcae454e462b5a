/*
 * Map side windows that show the player's progress as a counter and a set of revealed pictures.
 * The base window finds an optional "CounterText" child and writes "found/total" into it, places
 * the back button and logo, and fires AdditionalMapWindowClosedEvent on back press. BookWindow and
 * StonesWindow derive progress from LogicHelper.getFirstNotPassedLevel(), DrillWindow from
 * getFirstNotPassedExtraLevel(), each through fixed thresholds. StonesWindow turns its last stage
 * into a rotation puzzle whose completion is stored in the "STONE_PUZZLE_COMPLETED" flag and then
 * starts a comics sequence.
 */
using ni.game.based.ui;
using ni.game.logic;
using ni.game.based;
using ni.ui;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using ni.camera;
using ni.events;
using ni.utils.math;
using ni.sound;
using ni.utils.str;
using ni.game.logic.actions;
using ni.game.based.text;
using TweenTools;
using b;

namespace dracula.ui.d9windows
{
    /// <summary>
    /// Событие закрытия окна
    /// </summary>
    public class AdditionalMapWindowClosedEvent : ni.events.AbstractEvent
    {
    }

    /// <summary>
    /// Базовый класс для дополнительных окон карты
    /// </summary>
    public class AdditionalMapWindow : ni.ui.UIWindowBase
    {
        /// <summary>
        /// Счетчик открытых элементов окна
        /// </summary>
        protected TextObjectTMP myCounterText;

        /// <summary>
        /// Вызывается при создании окна
        /// </summary>
        protected override void onCreated()
        {
            // Base setup runs first. The counter child is then looked up by name and may be null,
            // in which case setCounterTextValue writes nothing.
            base.onCreated();
            myCounterText = getChildByName<TextObjectTMP>("CounterText");
        }

        /// <summary>
        /// Устанавливает кнопку назад в левый нижний угол
        /// </summary>
        protected override void setBackButtonPosition()
        {
            // Delegates placement of myBackButtonMesh to DraculaUIHelper instead of the base rule.
            DraculaUIHelper.setLeftBottomButtonPosition(myBackButtonMesh);
        }

        /// <summary>
        /// Устанавливает координаты логотипа - нижняя левая граница окна, прижата к левому краю
        /// </summary>
        protected override void setLogoPosition()
        {
            // Without a logo nothing moves. The offset grows linearly from 2.58 to 3.88 as the
            // aspect goes from 4:3 to 16:9 and is clamped at both ends. An aspect exactly halfway
            // gives 2.58 + 0.65 = 3.23, and anything narrower than 4:3 still gets 2.58.
            if (myLogo != null)
            {
                //для 4:3 левая граница x = 2.58; для широкоформатного 16:9x = 3.88
                float actualLogoX = Mathf.Clamp(2.58f + 1.3f * (CameraUtils.getAspect() - CameraUtils.ASPECT_4_BY_3) /
                                                (CameraUtils.ASPECT_16_BY_9 - CameraUtils.ASPECT_4_BY_3), 2.58f, 3.88f);
                // Only X is replaced. The offset is added to CameraUtils.getMinX(), so it is
                // measured from the camera's left edge, and Y and Z keep their values.
                myLogo.transform.position = PositionUtils.setX(myLogo.transform.position, CameraUtils.getMinX() + actualLogoX);
            }
        }

        /// <summary>
        /// Обработка события - закрытие окна
        /// </summary>
        /// <param name="buttonAction"></param>
        protected override void processBackButtonPress(string buttonAction)
        {
            // The closed event is fired before base.processBackButtonPress runs, so listeners
            // receive it ahead of the window's own back handling.
            AppInfo.eventManager.fireEvent<AdditionalMapWindowClosedEvent>(new AdditionalMapWindowClosedEvent());
            base.processBackButtonPress(buttonAction);
        }

        /// <summary>
        /// Устанавливает текст - счетчик открытых элементов окна
        /// </summary>
        /// <param name="numerator"></param>
        /// <param name="denominator"></param>
        protected virtual void setCounterTextValue(int numerator, int denominator)
        {
            // Writes "numerator/denominator" as plain text; for example, 3 and 5 give "3/5".
            // Skipped when the window has no CounterText child.
            if (myCounterText != null)
            {
                myCounterText.setTextAsIs(numerator.ToString() + "/" + denominator.ToString());
            }
        }
    }

    /// <summary>
    /// Окно Библиотека
    /// </summary>
    public class BookWindow : AdditionalMapWindow
    {
        /// <summary>
        /// Информация о книге - общая для всех окон книг
        /// </summary>
        protected static MapInfoPopup myBookInfoPopup;

        /// <summary>
        /// Вызывается при создании окна
        /// </summary>
        protected override void onCreated()
        {
            // Base setup must run first so that myCounterText is found before setCounterTextValue
            // below.
            base.onCreated();

            // The popup is held in a static field, so only the first BookWindow creates,
            // initializes and registers it with AppInfo. Later book windows reuse the same
            // instance.
            if (myBookInfoPopup == null)
            {
                //создаем общую для всех окон книг информацию о книгах
                myBookInfoPopup = ni.game.based.BaseObject.createObject<MapInfoPopup>(null, true);
                myBookInfoPopup.initialize(PopupLayout.getHeaderMaterial(), PopupLayout.getTextMaterial(), 0.25f);
                AppInfo.addObject(myBookInfoPopup);
            }

            //прячем описание книг
            myBookInfoPopup.hidePopup(true, -1);
            // Because the popup outlives any one window, it is hidden again when this window is
            // destroyed, in addition to the hide done on every creation.
            addDestroyHandler(new HookHandler(() => { myBookInfoPopup.hidePopup(true, -1); }), null);

            int booksFound = getBooksFound();
            // Books are always counted out of 5, one per questbook child.
            setCounterTextValue(booksFound, 5);

            // Children "questbook1" to "questbook5" are visited in order, and a missing child is
            // skipped. The first booksFound books get idle1 and the rest idle0, so with booksFound
            // = 2, books 1 and 2 play idle1 and books 3 to 5 play idle0.
            for (int i = 1; i <= 5; ++i)
            {
                var book = getChildByName<MeshAnimatorObject>("questbook" + i.ToString());

                if (book != null)
                {
                    if (i <= booksFound)
                        book.myMeshAnimator.setSequence(SystemStrings.str_idle1, ni.animation.mesh.SequenceSwitchType.Normal);
                    else
                        book.myMeshAnimator.setSequence(SystemStrings.str_idle0, ni.animation.mesh.SequenceSwitchType.Normal);
                }
            }
        }

        /// <summary>
        /// Сколько книг найдено
        /// </summary>
        /// <returns></returns>
        private int getBooksFound()
        {
            // Maps the first not passed level to a book count by fixed bounds. Below 27 gives 0,
            // 27 to 31 gives 1, 32 to 42 gives 2, 43 to 46 gives 3, 47 to 50 gives 4, and 51 or
            // more gives 5. For example, level 40 gives 2.
            int firstNotPassedLevel = LogicHelper.getFirstNotPassedLevel();

            if (firstNotPassedLevel < 27)
            {
                return 0;
            }
            else if (firstNotPassedLevel < 32)
            {
                return 1;
            }
            else if (firstNotPassedLevel < 43)
            {
                return 2;
            }
            else if (firstNotPassedLevel < 47)
            {
                return 3;
            }
            else if (firstNotPassedLevel < 51)
            {
                return 4;
            }
            else
            {
                return 5;
            }
        }
    }

    /// <summary>
    /// Окно Дрель
    /// </summary>
    public class DrillWindow : AdditionalMapWindow
    {
        /// <summary>
        /// Вызывается при создании окна
        /// </summary>
        protected override void onCreated()
        {
            // Base setup runs first so the counter text is available for setCounterTextValue at
            // the end.
            base.onCreated();

            int drillsFound = 0;
            // Four drill part children are looked up by name; each branch below sets every one of
            // them active or inactive.
            MeshAnimatorObject firstDrill = getChildByName<MeshAnimatorObject>("d9bodybook");
            MeshAnimatorObject secondDrill = getChildByName<MeshAnimatorObject>("d9bigwheelsbook");
            MeshAnimatorObject thirdDrill = getChildByName<MeshAnimatorObject>("d9headlightsbook");
            MeshAnimatorObject fourthDrill = getChildByName<MeshAnimatorObject>("d9powerfuldrillbook");

            // Progress here comes from the extra levels, not from the main levels used by
            // BookWindow and StonesWindow.
            int firstNotPassedExtraLevel = LogicHelper.getFirstNotPassedExtraLevel();

            // Parts are revealed from the fourth backwards. Below 55 none show, 55 to 57 only the
            // fourth, 58 to 60 the third and fourth, 61 to 62 the second to fourth, and 63 or more
            // all four. For example, extra level 59 shows two parts and a counter of 2/4.
            if (firstNotPassedExtraLevel < 55)
            {
                firstDrill.setActive(false);
                secondDrill.setActive(false);
                thirdDrill.setActive(false);
                fourthDrill.setActive(false);
                drillsFound = 0;
            }
            else if (firstNotPassedExtraLevel < 58)
            {
                firstDrill.setActive(false);
                secondDrill.setActive(false);
                thirdDrill.setActive(false);
                fourthDrill.setActive(true);
                drillsFound = 1;
            }
            else if (firstNotPassedExtraLevel < 61)
            {
                firstDrill.setActive(false);
                secondDrill.setActive(false);
                thirdDrill.setActive(true);
                fourthDrill.setActive(true);
                drillsFound = 2;
            }
            else if (firstNotPassedExtraLevel < 63)
            {
                firstDrill.setActive(false);
                secondDrill.setActive(true);
                thirdDrill.setActive(true);
                fourthDrill.setActive(true);
                drillsFound = 3;
            }
            else
            {
                firstDrill.setActive(true);
                secondDrill.setActive(true);
                thirdDrill.setActive(true);
                fourthDrill.setActive(true);
                drillsFound = 4;
            }

            // The counter total is fixed at 4, one per drill part.
            setCounterTextValue(drillsFound, 4);
        }
    }

    /// <summary>
    /// Окно Круг камней
    /// </summary>
    public class StonesWindow : AdditionalMapWindow
    {
        /// <summary>
        /// Расстояние в "высоту" между рядами камней
        /// </summary>
        float yStep = 0.77f;

        /// <summary>
        /// Верхний левый камень
        /// </summary>
        static Vector2 stepTopLeftPos = new Vector2(-0.68f, 0.37f);

        /// <summary>
        /// Центральный камень
        /// </summary>
        static Vector2 centerPos = new Vector2(0.05f, -0.76f);

        /// <summary>
        /// Группы цветных камней для слабо раскрашивания при открытии карты
        /// </summary>
        List<List<MeshAnimatorObject>> groupsToShow = new List<List<MeshAnimatorObject>>();

        /// <summary>
        /// Все камни, которые расставляются по разным местам
        /// </summary>
        List<MeshAnimatorObject> allShards = new List<MeshAnimatorObject>();

        /// <summary>
        /// Камни, которые не ломаются по логике
        /// </summary>
        List<MeshAnimatorObject> stableShards = new List<MeshAnimatorObject>();

        /// <summary>
        /// Список твинов
        /// </summary>
        List<TweenHandle> myTweensToKill = new List<TweenHandle>();

        #region Переменные для расклада камней

        /// <summary>
        /// Each of these 37 fields holds the child of the same name. They are filled in
        /// findAndArrangeStones and then referenced from allShards, groupsToShow and stableShards.
        /// </summary>
        MeshAnimatorObject shard03;
        MeshAnimatorObject shard04;
        MeshAnimatorObject shard05;
        MeshAnimatorObject shard06;
        MeshAnimatorObject shard12;
        MeshAnimatorObject shard13;
        MeshAnimatorObject shard14;
        MeshAnimatorObject shard15;
        MeshAnimatorObject shard16;
        MeshAnimatorObject shard21;
        MeshAnimatorObject shard22;
        MeshAnimatorObject shard23;
        MeshAnimatorObject shard24;
        MeshAnimatorObject shard25;
        MeshAnimatorObject shard26;
        MeshAnimatorObject shard30;
        MeshAnimatorObject shard31;
        MeshAnimatorObject shard32;
        MeshAnimatorObject shard33;
        MeshAnimatorObject shard34;
        MeshAnimatorObject shard35;
        MeshAnimatorObject shard36;
        MeshAnimatorObject shard40;
        MeshAnimatorObject shard41;
        MeshAnimatorObject shard42;
        MeshAnimatorObject shard43;
        MeshAnimatorObject shard44;
        MeshAnimatorObject shard45;
        MeshAnimatorObject shard50;
        MeshAnimatorObject shard51;
        MeshAnimatorObject shard52;
        MeshAnimatorObject shard53;
        MeshAnimatorObject shard54;
        MeshAnimatorObject shard60;
        MeshAnimatorObject shard61;
        MeshAnimatorObject shard62;
        MeshAnimatorObject shard63;

        #endregion

        /// <summary>
        /// Кол-во камней, которые надо свернуть, чтобы завершить головоломку
        /// </summary>
        int brokenCount;

        /// <summary>
        /// Вызывается при создании окна
        /// </summary>
        protected override void onCreated()
        {
            base.onCreated();

            // Must run before every step below, since counting, twisting, the puzzle and the
            // highlight all walk the lists it fills.
            findAndArrangeStones();

            int stonesCount = getCurrentStonesCount();

            // The counter is written even when the puzzle is already completed, and its total is
            // fixed at 128.
            setCounterTextValue(stonesCount, 128);

            // Once the puzzle has been solved, the window only shows the stones: nothing is
            // twisted, hidden, dimmed or made clickable.
            if (AppInfo.db.getBool("STONE_PUZZLE_COMPLETED", false) == true)
            {
                return;
            }

            // Twisting happens in both remaining modes, so in the partial mode the visible
            // breaking shards also appear rotated.
            twistBrokenShards();

            // Only tier 7, whose count is 128, turns into a playable puzzle. Earlier tiers only
            // show the groups unlocked so far.
            if (stonesCount == 128)
            {
                setupPuzzleMode();
            }
            else
            {
                setupPartialStoneHighlight();
            }
        }

        /// <summary>
        /// Поворачивает ломающиеся камни - каждый на случайное число шагов по 60 градусов
        /// </summary>
        private void twistBrokenShards()
        {
            // brokenCount is reset and recounted here because the puzzle click handlers decrement
            // it, and completion is detected when it reaches 0.
            brokenCount = 0;

            for (int i = 0; i < allShards.Count; ++i)
            {
                var shard = allShards[i];

                // The five shards in stableShards are never rotated. With all 37 children present,
                // 32 shards are twisted and brokenCount ends at 32.
                if (!stableShards.Contains(shard))
                {
                    // The angle is set, not added: a random step count from
                    // NIMathUtils.randomNormal(1, 5) times 60, so a roll of 3 sets 180 degrees.
                    var times = NIMathUtils.randomNormal(1, 5);
                    shard.TransformDataComponent.setAngle(times * 60.0f);
                    shard.TransformDataComponent.updateTransform();
                    ++brokenCount;
                }
            }
        }

        /// <summary>
        /// Ищет все камни и раскладывает их по группам
        /// </summary>
        private void findAndArrangeStones()
        {
            shard03 = getChildByName<MeshAnimatorObject>("shard03");
            shard04 = getChildByName<MeshAnimatorObject>("shard04");
            shard05 = getChildByName<MeshAnimatorObject>("shard05");
            shard06 = getChildByName<MeshAnimatorObject>("shard06");

            shard12 = getChildByName<MeshAnimatorObject>("shard12");
            shard13 = getChildByName<MeshAnimatorObject>("shard13");
            shard14 = getChildByName<MeshAnimatorObject>("shard14");
            shard15 = getChildByName<MeshAnimatorObject>("shard15");
            shard16 = getChildByName<MeshAnimatorObject>("shard16");

            shard21 = getChildByName<MeshAnimatorObject>("shard21");
            shard22 = getChildByName<MeshAnimatorObject>("shard22");
            shard23 = getChildByName<MeshAnimatorObject>("shard23");
            shard24 = getChildByName<MeshAnimatorObject>("shard24");
            shard25 = getChildByName<MeshAnimatorObject>("shard25");
            shard26 = getChildByName<MeshAnimatorObject>("shard26");

            shard30 = getChildByName<MeshAnimatorObject>("shard30");
            shard31 = getChildByName<MeshAnimatorObject>("shard31");
            shard32 = getChildByName<MeshAnimatorObject>("shard32");
            shard33 = getChildByName<MeshAnimatorObject>("shard33");
            shard34 = getChildByName<MeshAnimatorObject>("shard34");
            shard35 = getChildByName<MeshAnimatorObject>("shard35");
            shard36 = getChildByName<MeshAnimatorObject>("shard36");

            shard40 = getChildByName<MeshAnimatorObject>("shard40");
            shard41 = getChildByName<MeshAnimatorObject>("shard41");
            shard42 = getChildByName<MeshAnimatorObject>("shard42");
            shard43 = getChildByName<MeshAnimatorObject>("shard43");
            shard44 = getChildByName<MeshAnimatorObject>("shard44");
            shard45 = getChildByName<MeshAnimatorObject>("shard45");

            shard50 = getChildByName<MeshAnimatorObject>("shard50");
            shard51 = getChildByName<MeshAnimatorObject>("shard51");
            shard52 = getChildByName<MeshAnimatorObject>("shard52");
            shard53 = getChildByName<MeshAnimatorObject>("shard53");
            shard54 = getChildByName<MeshAnimatorObject>("shard54");

            shard60 = getChildByName<MeshAnimatorObject>("shard60");
            shard61 = getChildByName<MeshAnimatorObject>("shard61");
            shard62 = getChildByName<MeshAnimatorObject>("shard62");
            shard63 = getChildByName<MeshAnimatorObject>("shard63");

            //заполняем

            allShards.Add(shard03);
            allShards.Add(shard04);
            allShards.Add(shard05);
            allShards.Add(shard06);

            allShards.Add(shard12);
            allShards.Add(shard13);
            allShards.Add(shard14);
            allShards.Add(shard15);
            allShards.Add(shard16);

            allShards.Add(shard21);
            allShards.Add(shard22);
            allShards.Add(shard23);
            allShards.Add(shard24);
            allShards.Add(shard25);
            allShards.Add(shard26);

            allShards.Add(shard30);
            allShards.Add(shard31);
            allShards.Add(shard32);
            allShards.Add(shard33);
            allShards.Add(shard34);
            allShards.Add(shard35);
            allShards.Add(shard36);

            allShards.Add(shard40);
            allShards.Add(shard41);
            allShards.Add(shard42);
            allShards.Add(shard43);
            allShards.Add(shard44);
            allShards.Add(shard45);

            allShards.Add(shard50);
            allShards.Add(shard51);
            allShards.Add(shard52);
            allShards.Add(shard53);
            allShards.Add(shard54);

            allShards.Add(shard60);
            allShards.Add(shard61);
            allShards.Add(shard62);
            allShards.Add(shard63);

            // 7
            var group7 = new List<MeshAnimatorObject>();
            group7.Add(shard13);
            group7.Add(shard35);

            // 6
            var group6 = new List<MeshAnimatorObject>();
            group6.Add(shard32);
            group6.Add(shard53);
            group6.Add(shard60);

            // 5
            var group5 = new List<MeshAnimatorObject>();
            group5.Add(shard14);
            group5.Add(shard24);
            group5.Add(shard52);
            group5.Add(shard16);

            // 4
            var group4 = new List<MeshAnimatorObject>();
            group4.Add(shard31);
            group4.Add(shard34);
            group4.Add(shard43);
            group4.Add(shard42);

            // 3
            var group3 = new List<MeshAnimatorObject>();
            group3.Add(shard22);
            group3.Add(shard04);
            group3.Add(shard05);
            group3.Add(shard61);
            group3.Add(shard63);
            group3.Add(shard45);

            // 2
            var group2 = new List<MeshAnimatorObject>();
            group2.Add(shard44);
            group2.Add(shard25);
            group2.Add(shard26);
            group2.Add(shard21);
            group2.Add(shard40);
            group2.Add(shard50);
            group2.Add(shard12);
            group2.Add(shard15);

            // 1
            var group1 = new List<MeshAnimatorObject>();
            group1.Add(shard30);
            group1.Add(shard03);
            group1.Add(shard06);
            group1.Add(shard23);
            group1.Add(shard33);
            group1.Add(shard41);
            group1.Add(shard51);
            group1.Add(shard62);
            group1.Add(shard54);
            group1.Add(shard36);

            groupsToShow.Add(group7);
            groupsToShow.Add(group6);
            groupsToShow.Add(group5);
            groupsToShow.Add(group4);
            groupsToShow.Add(group3);
            groupsToShow.Add(group2);
            groupsToShow.Add(group1);

            stableShards.Add(shard31);
            stableShards.Add(shard33);
            stableShards.Add(shard05);
            stableShards.Add(shard62);
            stableShards.Add(shard35);
        }

        /// <summary>
        /// Подключает обработку кликов при проигрывании головоломки
        /// </summary>
        private void setupPuzzleMode()
        {
            // Each breaking shard gets a pulse tween and a click listener, while stable shards are
            // only dimmed.
            for (int i = 0; i < allShards.Count; ++i)
            {
                // The shard, its animator and, below, its tween are held in locals declared inside
                // the loop. Each click listener therefore captures its own shard rather than the
                // loop index.
                var shardObj = allShards[i];
                var shardMA = allShards[i].myMeshAnimator;

                if (!stableShards.Contains(allShards[i]))
                {
                    var tw = TweenFactory.createPulse(shardMA, false);
                    TweenRunner.start(tw);

                    shardMA.addCollider(null);
                    shardMA.CheckMeshAnimationSystem = false;

                    shardMA.addLBClickListener(new CompletionCallback(() =>
                    {
                        // Each click turns the shard a further 60 degrees. A shard twisted to 120
                        // degrees reaches 360 after four clicks: 180, 240, 300, 360.
                        shardObj.TransformDataComponent.setAngle(shardObj.TransformDataComponent.getAngle() + 60.0f);
                        shardObj.TransformDataComponent.updateTransform();

                        // The float angle is compared through NIMathUtils.equal rather than ==.
                        // Only a shard that lands on 360 by this test counts as solved.
                        if (NIMathUtils.equal(shardObj.TransformDataComponent.getAngle(), 360.0f))
                        {
                            // Once solved, the shard loses its listeners so further clicks cannot
                            // turn it away again. Its pulse is paused and destroyed, and it is
                            // dimmed to the same brightness used for stable shards.
                            --brokenCount;

                            shardMA.removeAllLBClickListeners();
                            tw.pause(false);
                            tw.destroy(false);

                            shardMA.rendererHolder.setHSBA(new Vector4(0, 0, -0.5f, 1.0f));
                            shardMA.rendererHolder.updateShader();

                            // The shard that brings brokenCount to 0 triggers completion. This
                            // happens once, because each solved shard has already lost its
                            // listener.
                            if (brokenCount == 0)
                            {
                                processPuzzleCompletion();
                            }
                        }
                    }));
                }
                else
                {
                    // Stable shards start dimmed, so in puzzle mode a dimmed shard reads as one
                    // already in place.
                    shardMA.rendererHolder.setHSBA(new Vector4(0, 0, -0.5f, 1.0f));
                    shardMA.rendererHolder.updateShader();
                }
            }
        }

        /// <summary>
        /// Процесс завершения головоломки
        /// </summary>
        private void processPuzzleCompletion()
        {
            //записываем
            AppInfo.db.setBool("STONE_PUZZLE_COMPLETED", true);
            // The flag is saved right away, so reopening the window takes the early return in
            // onCreated and skips the puzzle.
            AppInfo.db.save(false);

            // The back button stays disabled during the celebration pulse and is re-enabled inside
            // the timer callback.
            myBackButtonMesh.setEnabled(false);

            for (int i = 0; i < allShards.Count; ++i)
            {
                var shardMA = allShards[i].myMeshAnimator;

                // Every shard's brightness offset goes back to 0, undoing the -0.5 dimming, and
                // every shard starts pulsing.
                shardMA.rendererHolder.setHSBA(new Vector4(0, 0, 0, 1.0f));
                shardMA.rendererHolder.updateShader();

                var tw = TweenFactory.createPulse(shardMA, false);
                TweenRunner.start(tw);

                // The tweens are kept so the timer callback can pause and destroy them together.
                myTweensToKill.Add(tw);
            }

            // When the 2500 timer named "puzzleCompleteEnd" fires, the pulses are stopped and the
            // list cleared. Then the comics fetched with the keys "minigame" and "comics2" are
            // started.
            AppInfo.frameTimer.addTimer(2500, new ActionCallback(() =>
            {
                for (var i = 0; i < myTweensToKill.Count; ++i)
                {
                    myTweensToKill[i].pause(false);
                    myTweensToKill[i].destroy(false);
                }

                myTweensToKill.Clear();

                //запуск комиксов
                var app = AppInfo.getBootManager();
                var dataModel = app.getGameDataModel();

                var comics = dataModel.getComics(Str.create("minigame"), Str.create("comics2"));

                // The completion callback is empty, so nothing waits for the comics to finish.
                app.processComics(comics, new ActionCallback(() =>
                {
                    //ничего не делаем
                }));

                // The back button is re-enabled right after processComics is called, not from its
                // completion callback.
                myBackButtonMesh.setEnabled(true);
            }), "puzzleCompleteEnd", false, 0);
        }

        /// <summary>
        /// Ставит правильные цвета камней при игре и выключает те, которые должны появляться потом
        /// </summary>
        private void setupPartialStoneHighlight()
        {
            // Groups are stored from group7 down to group1, and tier minus one is the last index
            // shown. Tier 0 gives -1 and hides every group. Tier 3 shows group7, group6 and
            // group5, nine shards in all, dimmed, and hides the other four groups.
            int stoneTier = getCurrentStoneTier() - 1;

            for (int i = 0; i < groupsToShow.Count; ++i)
            {
                var stoneShards = groupsToShow[i];
                if (i <= stoneTier)
                {
                    for (int j = 0; j < stoneShards.Count; ++j)
                    {
                        stoneShards[j].setActive(true);
                        stoneShards[j].myMeshAnimator.rendererHolder.setHSBA(new Vector4(0,0,-0.5f,1.0f));
                        stoneShards[j].myMeshAnimator.rendererHolder.updateShader();
                    }
                }
                else
                {
                    for (int j = 0; j < stoneShards.Count; ++j)
                    {
                        stoneShards[j].setActive(false);
                    }
                }
            }
        }

        /// <summary>
        /// Сколько камней найдено
        /// </summary>
        /// <returns></returns>
        private int getCurrentStonesCount()
        {
            // Maps each tier to a fixed stone count; tier 4, for example, gives 49.
            // getCurrentStoneTier only returns 0 to 7, so the -1 fallback is not reached from it.
            switch (getCurrentStoneTier())
            {
                case 0:
                    return 0;
                case 1:
                    return 6;
                case 2:
                    return 16;
                case 3:
                    return 31;
                case 4:
                    return 49;
                case 5:
                    return 71;
                case 6:
                    return 97;
                case 7:
                    return 128;
            }

            return -1;
        }

        /// <summary>
        /// Какой камень будет отображаться
        /// </summary>
        /// <returns></returns>
        int getCurrentStoneTier()
        {
            // Fixed bounds on the first not passed level: below 18 is tier 0, 18 to 22 tier 1, 23
            // to 26 tier 2, 27 to 30 tier 3, 31 to 35 tier 4, 36 to 41 tier 5, 42 to 48 tier 6,
            // and 49 or more tier 7. For example, level 33 gives tier 4, a counter of 49/128 and
            // four visible groups.
            int firstNotPassedLevel = LogicHelper.getFirstNotPassedLevel();

            if (firstNotPassedLevel < 18)
            {
                return 0;
            }
            else if (firstNotPassedLevel < 23)
            {
                return 1;
            }
            else if (firstNotPassedLevel < 27)
            {
                return 2;
            }
            else if (firstNotPassedLevel < 31)
            {
                return 3;
            }
            else if (firstNotPassedLevel < 36)
            {
                return 4;
            }
            else if (firstNotPassedLevel < 42)
            {
                return 5;
            }
            else if (firstNotPassedLevel < 49)
            {
                return 6;
            }
            else
            {
                return 7;
            }
        }
    }
}
