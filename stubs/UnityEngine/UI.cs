// Stand-in for Unity's UI: images, texts and buttons (pressed by the host, as Unity's event system would).
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Text : Component
    {
        public string text = string.Empty;
    }

    public class Button : Component
    {
        /// <summary>
        /// unlike Unity's UnityEvent, listeners can only be added here, never removed
        /// </summary>
        public class ButtonClickedEvent
        {
            List<Action> listeners = new List<Action>();

            public void AddListener(Action call)
            {
                listeners.Add(call);
            }

            public void Invoke()
            {
                foreach (Action call in listeners.ToArray())
                    call();
            }
        }

        public bool interactable = true;
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public override Component copy()
        {
            Button c = (Button)base.copy();
            c.onClick = new ButtonClickedEvent();
            return c;
        }
    }
}
