// Stand-in for the Unity engine's UI: events, buttons, texts, images, dropdowns and pointer events.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => listeners.Add(call);

        public void RemoveAllListeners() => listeners.Clear();

        public void Invoke()
        {
            foreach (var call in listeners.ToArray())
                call();
        }
    }
}

namespace UnityEngine.UI
{
    public class Button : Behaviour
    {
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent : Events.UnityEvent
        {
        }
    }

    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Sprite sprite;

        public float fillAmount = 1;

        public Color color = Color.white;
    }

    public class Dropdown : Behaviour
    {
        private int selected;

        public List<OptionData> options = new List<OptionData>();

        /// <summary>Kept within the options.</summary>
        public int value
        {
            get => selected;
            // Setting the value raises no change event here, unlike Unity, since this stub has no
            // onValueChanged.
            set => selected = value < 0 || options.Count == 0 ? 0 : value >= options.Count ? options.Count - 1 : value;
        }

        public void AddOptions(List<string> options)
        {
            foreach (var text in options)
                this.options.Add(new OptionData { text = text });
        }

        public class OptionData
        {
            public string text;
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
    }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }
}
