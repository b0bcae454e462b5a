/*
 * Tracks whether a level task is complete from its sub-conditions. The constructor works out the
 * starting state and subscribes to the variable of each sub-condition. On each later change it
 * recomputes completion. It then calls the trigger listeners with the changed sub-condition, and
 * calls the state listeners only when completion has flipped. SubCondition does the comparison
 * itself, reading the variable's current value as a float.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using ni.utils.calc;
using ni.utils.str;

namespace ni.game.logic
{
    /// <summary>
    /// A level task: complete while all its sub-conditions hold. A change of one of their
    /// variables fires the task's trigger events, and a change of completion its state delegates.
    /// </summary>
    public class Task
    {
        public delegate void TriggerEventDelegate(TriggerEvent triggerEvent);

        public delegate void OnChangeStateDelegate(bool complete);

        private readonly Str myLocalizedName;
        private readonly List<SubCondition> mySubConditions;
        private bool myComplete;
        private TriggerEventDelegate myTriggerEventDelegates;
        private OnChangeStateDelegate myOnChangeStateDelegates;

        public Task(Str localizedName, params SubCondition[] subConditions)
        {
            myLocalizedName = localizedName;
            mySubConditions = new List<SubCondition>(subConditions);
            // The starting state is set without calling any delegate; with no sub-conditions
            // TrueForAll gives true, so an empty task starts complete.
            myComplete = mySubConditions.TrueForAll(condition => condition.isMet());
            foreach (SubCondition condition in mySubConditions)
            {
                // Each lambda captures that iteration's own condition, so the event it raises
                // names the sub-condition whose variable changed.
                condition.getCalcVar().changed += () => onVariableChanged(condition);
            }
        }

        /// <summary>
        /// The key of the task's name in the strings table.
        /// </summary>
        public Str getLocalizedName()
        {
            return myLocalizedName;
        }

        public SubCondition getSubCondition(int index)
        {
            return mySubConditions[index];
        }

        public bool isComplete()
        {
            return myComplete;
        }

        /// <summary>
        /// Returns the delegate it was given so the caller can keep it for removal; adding the same
        /// delegate twice makes it run twice.
        /// </summary>
        public TriggerEventDelegate addTriggerEventDelegate(TriggerEventDelegate triggerEventDelegate)
        {
            myTriggerEventDelegates += triggerEventDelegate;
            return triggerEventDelegate;
        }

        /// <summary>
        /// Removes one occurrence; removing a delegate that was never added does nothing.
        /// </summary>
        public void removeTriggerEventDelegate(TriggerEventDelegate triggerEventDelegate)
        {
            myTriggerEventDelegates -= triggerEventDelegate;
        }

        public OnChangeStateDelegate addOnChangeStateDelegate(OnChangeStateDelegate onChangeStateDelegate)
        {
            myOnChangeStateDelegates += onChangeStateDelegate;
            return onChangeStateDelegate;
        }

        public void removeOnChangeStateDelegate(OnChangeStateDelegate onChangeStateDelegate)
        {
            myOnChangeStateDelegates -= onChangeStateDelegate;
        }

        private void onVariableChanged(SubCondition condition)
        {
            bool wasComplete = myComplete;
            // Completion is recomputed over every sub-condition, not only the changed one, since
            // the task needs all of them to hold.
            myComplete = mySubConditions.TrueForAll(subCondition => subCondition.isMet());
            // Trigger listeners hear every change, before the state listeners, even when
            // completion stays the same: wood going from 3 to 4 under wood >= 10 calls only these.
            myTriggerEventDelegates?.Invoke(new TriggerEvent(condition));
            // Only a flip reaches the state listeners: wood going from 9 to 10 under wood >= 10
            // makes myComplete true and calls them with true.
            if (myComplete != wasComplete)
            {
                myOnChangeStateDelegates?.Invoke(myComplete);
            }
        }
    }

    /// <summary>
    /// A comparison of a calculation variable with a target value, such as wood &gt;= 10.
    /// </summary>
    public class SubCondition
    {
        private readonly CalcVarBase myCalcVar;
        private readonly string myOp;
        private readonly float myValue;

        public SubCondition(CalcVarBase calcVar, string op, float value)
        {
            myCalcVar = calcVar;
            myOp = op;
            myValue = value;
        }

        public CalcVarBase getCalcVar()
        {
            return myCalcVar;
        }

        public string getOp()
        {
            return myOp;
        }

        /// <summary>
        /// The target value.
        /// </summary>
        public float getValue()
        {
            return myValue;
        }

        /// <summary>
        /// Compares by "&gt;=", "&gt;", "&lt;=", "&lt;", or else by "==".
        /// </summary>
        public bool isMet()
        {
            // The variable's value is converted with the invariant culture, so a string value such
            // as "2.5" reads the same under any locale; a value Convert can't handle throws here.
            float current = Convert.ToSingle(myCalcVar.getValue(), CultureInfo.InvariantCulture);
            switch (myOp)
            {
                case ">=":
                    return current >= myValue;
                case ">":
                    return current > myValue;
                case "<=":
                    return current <= myValue;
                case "<":
                    return current < myValue;
                // Any op not matched above, "==" included, compares by exact float equality.
                default:
                    return current == myValue;
            }
        }
    }

    /// <summary>
    /// Tells which sub-condition's variable changed.
    /// </summary>
    public class TriggerEvent
    {
        public readonly SubCondition TRIGGER_SUB_CONDITION;

        public TriggerEvent(SubCondition subCondition)
        {
            TRIGGER_SUB_CONDITION = subCondition;
        }
    }
}
