// Stand-in for the Unity engine (not Unity itself): the UI components, events and pointer handlers.
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
        public Color color = Color.white;
    }

    public class Image : Component
    {
        public Sprite sprite;
    }

    public class Toggle : Component
    {
        /// <summary>
        /// A plain field in this stub: setting it raises no value-changed event, which Unity's
        /// Toggle does.
        /// </summary>
        public bool isOn;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void Invoke() { listeners.ForEach(l => l()); }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }

    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerExitHandler { void OnPointerExit(PointerEventData eventData); }
}
