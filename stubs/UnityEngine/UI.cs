// Stand-in for the Unity engine's UI (UnityEngine.UI), events (UnityEngine.Events) and event system
// (UnityEngine.EventSystems): the types and members the game calls. Nothing is drawn.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public abstract class UnityEventBase { }

    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) { calls.Add(call); }
        public void RemoveAllListeners() { calls.Clear(); }
        public void Invoke() { foreach (var call in calls.ToList()) call(); }
    }
}

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour
    {
        protected virtual void Awake() { }
    }

    public enum MoveDirection { Left, Up, Right, Down, None }

    public class PointerEventData
    {
        public Vector2 position, delta, pressPosition;
        public GameObject pointerEnter;
    }

    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;
    using UnityEngine.EventSystems;

    public class Graphic : UIBehaviour
    {
        public Color color = Color.white;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Button : UIBehaviour
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Slider : UIBehaviour
    {
        float current;
        /// <summary>
        /// Clamps to a fixed 0 to 1 and raises no event; Unity's Slider clamps to its minValue and
        /// maxValue and invokes onValueChanged.
        /// </summary>
        public float value { get { return current; } set { current = Mathf.Clamp(value, 0, 1); } }
    }

    public static class LayoutUtility
    {
        /// <summary>
        /// Gives the rect's current width; Unity computes the preferred width from the object's
        /// layout elements.
        /// </summary>
        public static float GetPreferredWidth(RectTransform rect) { return rect.rect.width; }
    }

    public class GridLayoutGroup : UIBehaviour
    {
        public enum Constraint { Flexible, FixedColumnCount, FixedRowCount }
        public Constraint constraint;
    }
}
