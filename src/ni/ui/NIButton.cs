/*
 * Makes an object clickable: Awake adds a BoxCollider, which lets Unity send OnMouseUpAsButton.
 * That handler calls the listeners in the order they were added, passing the button, unless
 * setEnabled has turned the button off.
 */
using System;
using System.Collections.Generic;
using ni.game.based;
using UnityEngine;

namespace ni.ui
{
    /// <summary>
    /// A clickable object: a click calls its listeners.
    /// </summary>
    public class NIButtonBase : DisplayObject
    {
        private readonly List<Action<NIButtonBase>> myListeners = new List<Action<NIButtonBase>>();
        private bool myEnabled = true;

        public void addListener(Action<NIButtonBase> listener)
        {
            myListeners.Add(listener);
        }

        /// <summary>
        /// A disabled button ignores clicks.
        /// </summary>
        public void setEnabled(bool enabled)
        {
            myEnabled = enabled;
        }

        private void Awake()
        {
            gameObject.AddComponent<BoxCollider>();
        }

        private void OnMouseUpAsButton()
        {
            if (myEnabled)
            {
                // The listeners run from a copy of the list, so a listener that adds another
                // during a click doesn't change the current round.
                new List<Action<NIButtonBase>>(myListeners).ForEach(listener => listener(this));
            }
        }
    }

    public class NIButton : NIButtonBase
    {
    }
}
