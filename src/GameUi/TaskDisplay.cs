/*
 * Shows one task as a line of text over a background, with a strike-through line that animates
 * across the text when the task completes. onCreated must run first to build the three children
 * and measure the line mesh. BindTask then fills the text from the task's localized name and
 * subscribes to the task's trigger and state callbacks, which keep the text, font style and line
 * current. UpdateCompleteLinePosition caches the text width, which both the line's position and
 * its completion scale depend on.
 */
using TweenTools;
using Tweens;
using ni.game.based;
using ni.game.based.text;
using ni.game.gameresources.events;
using ni.game.logic;
using ni.game.logic.actions;
using ni.utils.str;
using ni.utils.math;
using UnityEngine;

namespace GameUi
{
    public class TaskDisplay : DisplayObject
    {
        private static readonly Str normalFontStyle = Str.create("BrushtypeSemiboldNormalWhite28_UnderlayDarkBlue");
        private static readonly Str completeFontStyle = Str.create("BrushtypeSemiboldNormalLightGreen28_UnderlayDarkBlue");
        private static readonly Str backgroundMesh = Str.create("bgtasckline");
        private static readonly Str completeLineMesh = Str.create("tasklinecomplete");
        private static readonly Vector3 textPosition = new Vector3(0.25f, -0.18f, -0.22f);
        /// <summary>
        /// Differs from textPosition only by 0.01 on z, so the line and the text share x and y but
        /// lie at separate depths.
        /// </summary>
        private static readonly Vector3 completeLinePosition = new Vector3(0.25f, -0.18f, -0.23f);
        private TextObjectTMP taskText;
        private MeshAnimatorObject background;
        private MeshAnimatorObject completeLine;
        /// <summary>
        /// Width of the line mesh at scale 1, measured once in onCreated before any scaling. Every
        /// x scale applied later is the wanted length divided by this width.
        /// </summary>
        private float completeLineWidth;
        private float textWidth;
        private Task task;
        /// <summary>
        /// The delegates are kept so a later BindTask can unsubscribe them from the previous task.
        /// </summary>
        private Task.TriggerEventDelegate triggerDelegate;
        private Task.OnChangeStateDelegate stateDelegate;
        private const float PanelPadding = 0.5f;

        protected override void onCreated()
        {
            taskText = createObject<TextObjectTMP>();
            taskText.name = "TaskText";
            PositionUtils.setScale(taskText.getRectTransform(), 1f);
            // A left pivot puts the text's left edge at textPosition, so the text's midpoint is at
            // x + width/2.
            taskText.getRectTransform().pivot = new Vector2(0, 0.5f);
            taskText.setAlignment(NITextAlignmentOptions.Left);
            taskText.setFontStyle(normalFontStyle);
            addChild(taskText);
            taskText.transform.localPosition = textPosition;
            background = createObject<MeshAnimatorObject>();
            background.setMesh(backgroundMesh);
            addChild(background);
            completeLine = createObject<MeshAnimatorObject>();
            completeLine.setMesh(completeLineMesh);
            addChild(completeLine);
            completeLineWidth = completeLine.getAABBSize().x;
            completeLine.transform.localPosition = completeLinePosition;
        }

        public void BindTask(Task newTask)
        {
            // Unsubscribing first stops the previous task from updating this display after
            // rebinding.
            if (task != null)
            {
                task.removeTriggerEventDelegate(triggerDelegate);
                task.removeOnChangeStateDelegate(stateDelegate);
            }

            task = newTask;
            string text = GameServices.stringsTable.getText(task.getLocalizedName());
            taskText.setFontStyle(normalFontStyle);
            // A name with a {0} placeholder gets a progress string built from sub-condition 0,
            // holding its current variable value and its target value. For example, with a
            // template of "{0}/{1}", current 3 and target 10 turn "Collect {0}" into "Collect
            // 3/10".
            if (text.Contains("{0}"))
            {
                string fallbackText = StringUtils.formatAsInt(task.getSubCondition(0).getValue());
                string currentText = StringUtils.formatAsInt((System.IComparable)task.getSubCondition(0).getCalcVar().getValue());
                string progressText = string.Format(GameServices.stringsTable.getRequiredText(dracula.DraculaStrings.str_taskTemplateKey), currentText, fallbackText);
                string templateText = string.Format(text, progressText);
                taskText.setTextAsIs(templateText);
                UpdateCompleteLinePosition();
                // Each trigger event refreshes the text. For an incomplete task whose
                // sub-condition uses ">=", it rebuilds the progress string from the event's
                // values. Otherwise it fills the placeholder with the target value alone.
                triggerDelegate = task.addTriggerEventDelegate(((TriggerEvent triggerEvent) =>
                {
                    if (!task.isComplete() && triggerEvent.TRIGGER_SUB_CONDITION.getOp() == ">=")
                    {
                        int newTaskValue = TypeConvert.asInt(triggerEvent.TRIGGER_SUB_CONDITION.getValue());
                        int taskVarCurValue = TypeConvert.asInt(triggerEvent.TRIGGER_SUB_CONDITION.getCalcVar().getValue());
                        string newText = string.Format(GameServices.stringsTable.getRequiredText(dracula.DraculaStrings.str_taskTemplateKey), StringUtils.formatInt(taskVarCurValue),
                            StringUtils.formatInt(newTaskValue));
                        taskText.setTextAsIs(string.Format(text, newText));
                        UpdateCompleteLinePosition();
                    }
                    else
                    {
                        taskText.setTextAsIs(string.Format(text, fallbackText));
                        UpdateCompleteLinePosition();
                    }
                }));
            }
            else
            {
                taskText.setTextAsIs(text);
                UpdateCompleteLinePosition();
            }

            // Sets the line and the font for the task's present state; the callback below handles
            // state changes reported later.
            bool isComplete = task.isComplete();
            if (isComplete)
            {
                // The line spans the text plus 0.1. A text width of 3.9 with a mesh width of 2
                // gives an x scale of 2.
                completeLine.transform.localScale = new Vector3((textWidth + 0.1f) / completeLineWidth, 1, 1);
            }

            completeLine.setActive(isComplete);
            taskText.setFontStyle(isComplete ? completeFontStyle : normalFontStyle);
            stateDelegate = task.addOnChangeStateDelegate(((bool complete) =>
            {
                if (complete)
                {
                    // The show tween is stored on the line's entity component, so it is built once
                    // and reused on later completions.
                    global::F.EntityComponent component = completeLine.getEntity().getComponent<global::F.EntityComponent>(global::F.EntityComponent.componentType);
                    TweenHandle showTween = component.getTween(SystemStrings.str_show);
                    if (showTween == null)
                    {
                        showTween = CreateCompleteTween();
                        component.setTween(SystemStrings.str_show, showTween);
                        
                        showTween.addFinishCallback( new StateCallback( () =>
                        {
                            AppInfo.eventManager.fireEvent( new ActionEvent( "updateTasksPanel" ) );
                        } ) );
                    }

                    // Rewinding makes the tween replay from its start, even after it has already
                    // run.
                    showTween.rewind();
                    TweenRunner.start( showTween );
                }

                completeLine.setActive(complete);
                taskText.setFontStyle(complete ? completeFontStyle : normalFontStyle);
            }));
        }

        /// <summary>
        /// Must run after every text change, because both the line's x and the cached width follow
        /// the text.
        /// </summary>
        private void UpdateCompleteLinePosition()
        {
            textWidth = taskText.getTextWidth();
            Vector3 localPosition = completeLine.transform.localPosition;
            completeLine.transform.localPosition = new Vector3(taskText.transform.localPosition.x + textWidth / 2, localPosition.y,
                localPosition.z);
        }

        private TweenHandle CreateCompleteTween()
        {
            // Runs for 0.5 from 0.01 to 1 with a linear ease. Each value goes to
            // SetCompleteLineProgress, so the line grows from almost nothing to full length.
            return new Tween(0.5f, 0.01f, 1f, new EaseDelegate(EaseFunctions.Linear), new SetterDelegate( SetCompleteLineProgress ), true);
        }

        public float GetPanelWidth()
        {
            // Reads the current text width rather than the cached one, then adds 0.5 of padding.
            return PanelPadding + taskText.getTextWidth();
        }

        private void SetCompleteLineProgress(object value)
        {
            if (completeLine != null)
            {
                // Full-length scale times progress. At progress 0.5, with a text width of 3.9 and
                // a mesh width of 2, the x scale is 1.
                completeLine.transform.localScale = new Vector3((textWidth + 0.1f) / completeLineWidth * (float) value, 1, 1);
            }
        }
    }
}
