// Stand-in for Unity's UI and event system (UnityEngine.UI, UnityEngine.EventSystems): the texts, fields,
// images and buttons the game reads, and the drag and drop handlers that the host calls.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    public class InputField : Behaviour
    {
        public string text;
        /// <summary>
        /// Does nothing here, unlike Unity, which focuses the field for typing.
        /// </summary>
        public void ActivateInputField() { }
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class Button : Behaviour
    {
        [Serializable]
        public class Call
        {
            public Delegate method;
            public object[] args;
        }

        [Serializable]
        public class ButtonClickedEvent
        {
            public List<Call> calls = new List<Call>();
            public void AddListener(Action call) => calls.Add(new Call { method = call, args = new object[0] });
            public void AddListener(Action<int> call, int argument) => calls.Add(new Call { method = call, args = new object[] { argument } });
            public void Invoke() { foreach (var c in calls.ToArray()) c.method.DynamicInvoke(c.args); }
        }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 delta;
        public GameObject pointerDrag;
    }

    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }
    public interface IDropHandler { void OnDrop(PointerEventData eventData); }
}
