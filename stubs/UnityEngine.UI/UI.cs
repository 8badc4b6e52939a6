// Stand-in for the Unity engine's UI: texts, images and buttons.
// Written from what the scripts use; it is not Unity's code.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();

        /// <summary>A user's click: it goes through only on an active, interactable button.</summary>
        public bool Click()
        {
            if (!gameObject.activeInHierarchy || !interactable) return false;
            onClick.Invoke();
            return true;
        }

        public class ButtonClickedEvent
        {
            readonly List<Action> listeners = new List<Action>();

            public void AddListener(Action listener) => listeners.Add(listener);

            /// <summary>Calls every listener in order; what one throws is printed and the rest still run.</summary>
            public void Invoke()
            {
                foreach (var listener in listeners.ToArray()) Engine.Call(listener);
            }
        }
    }
}
