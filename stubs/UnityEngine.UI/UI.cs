// Stand-in for Unity's UI (not a rebuild): graphics, labels, images and buttons; nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;

        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) { }
    }

    public class Text : Graphic
    {
        public string text = string.Empty;
        public Font font;
        public int fontSize = 14;
        public FontStyle fontStyle;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Button : MonoBehaviour
    {
        public class ButtonClickedEvent
        {
            List<Action> m_Calls = new List<Action>();

            public void AddListener(Action call) { m_Calls.Add(call); }
            public void Invoke() { foreach (Action call in m_Calls.ToArray()) call(); }
        }

        public bool interactable = true;
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem
    {
        public static EventSystem current = new EventSystem();

        /// <summary>False unless the host says the pointer is over the UI.</summary>
        public bool IsPointerOverGameObject(int pointerId) { return Host.PointerOverUI; }
    }
}
