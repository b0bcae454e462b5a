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

        public void addListener(Action<NIButtonBase> listener)
        {
            myListeners.Add(listener);
        }

        private void Awake()
        {
            gameObject.AddComponent<BoxCollider>();
        }

        private void OnMouseUpAsButton()
        {
            new List<Action<NIButtonBase>>(myListeners).ForEach(listener => listener(this));
        }
    }

    public class NIButton : NIButtonBase
    {
    }
}
