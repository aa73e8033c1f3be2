// Stand-in for Unity's UI, events and event-system interfaces (not Unity's code): Text, Image,
// Button, InputField, ScrollRect (a drag moves its content; after release the velocity slows down
// and keeps moving it), VerticalLayoutGroup, UnityEvent with persistent calls that Instantiate retargets.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    /// <summary>
    /// UnityEvent.Invoke first runs the persistent calls, from a copy of the list. For each one it
    /// picks the first public method on the target whose name and parameter count match, passing
    /// the object argument or the string argument converted to the parameter's type. It logs the
    /// inner exception of a failed call, then runs the runtime listeners. ScrollRect adds each drag
    /// delta to its content; after release it keeps moving the content, scaling the velocity each
    /// frame by decelerationRate raised to the frame time.
    /// </summary>
    public delegate void UnityAction();

    // A call wired in a scene or prefab: a method by name on an object, with at most one argument.
    [Serializable]
    public class PersistentCall
    {
        public Object target;
        public string method;
        public string stringArg;
        public Object objectArg;
        public bool hasArg;
    }

    [Serializable]
    public class UnityEvent
    {
        [SerializeField] List<PersistentCall> calls = new List<PersistentCall>();
        [NonSerialized] List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void RemoveAllListeners() { listeners.Clear(); }
        public void AddPersistentListener(Object target, string method) { calls.Add(new PersistentCall { target = target, method = method }); }
        public void AddPersistentListener(Object target, string method, string arg)
        {
            calls.Add(new PersistentCall { target = target, method = method, stringArg = arg, hasArg = true });
        }
        public void AddPersistentListener(Object target, string method, Object arg)
        {
            calls.Add(new PersistentCall { target = target, method = method, objectArg = arg, hasArg = true });
        }
        public void Invoke()
        {
            foreach (PersistentCall c in calls.ToArray())
            {
                if (c.target == null) continue;
                foreach (MethodInfo m in c.target.GetType().GetMethods())
                {
                    ParameterInfo[] ps = m.GetParameters();
                    if (m.Name != c.method || ps.Length != (c.hasArg ? 1 : 0)) continue;
                    object[] args = null;
                    if (c.objectArg != null)
                    {
                        if (!ps[0].ParameterType.IsInstanceOfType(c.objectArg)) continue;
                        args = new object[] { c.objectArg };
                    }
                    else if (c.hasArg) args = new object[] { Convert.ChangeType(c.stringArg, ps[0].ParameterType) };
                    try { m.Invoke(c.target, args); }
                    catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
                    break;
                }
            }
            foreach (UnityAction a in listeners.ToArray()) a();
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour { }
    public class BaseEventData { }
    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) { }
        public Vector2 position, delta, pressPosition;
    }
    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }
    public class Text : Graphic
    {
        public string text = string.Empty;
    }
    public class Image : Graphic
    {
        public Sprite sprite;
    }
    public class Selectable : Behaviour
    {
        public bool interactable = true;
    }
    public class Button : Selectable
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }
    public class InputField : Selectable
    {
        public string text = string.Empty;
    }
    public class ScrollRect : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        public RectTransform content;
        public bool horizontal, vertical = true;
        public float decelerationRate = 0.135f;
        public Vector2 velocity;
        bool dragging;

        public void OnBeginDrag(PointerEventData eventData) { dragging = true; velocity = Vector2.zero; }
        /// <summary>
        /// The content moves here without any bound. Unity's ScrollRect by default pulls its
        /// content back elastically to the viewport edges.
        /// </summary>
        public void OnDrag(PointerEventData eventData)
        {
            Vector2 d = new Vector2(horizontal ? eventData.delta.x : 0, vertical ? eventData.delta.y : 0);
            content.anchoredPosition = content.anchoredPosition + d;
            velocity = d / Time.deltaTime;
        }
        public void OnEndDrag(PointerEventData eventData) { dragging = false; }
        void LateUpdate()
        {
            if (dragging || content == null || velocity == Vector2.zero) return;
            content.anchoredPosition = content.anchoredPosition + velocity * Time.deltaTime;
            velocity = velocity * (float)Math.Pow(decelerationRate, Time.deltaTime);
            if (velocity.magnitude < 1f) velocity = Vector2.zero;
        }
    }
    // Stacks its active children top to bottom from its top edge, centred, each as tall as its rect
    // (childControlHeight off), before the frame is drawn as Unity's layout rebuild does.
    public class VerticalLayoutGroup : MonoBehaviour
    {
        void LateUpdate()
        {
            RectTransform r = (RectTransform)transform;
            float y = r.sizeDelta.y * (1 - r.pivot.y);
            foreach (Transform c in transform)
            {
                RectTransform rc = c as RectTransform;
                if (rc == null || !c.gameObject.activeSelf) continue;
                c.localPosition = new Vector3(0, y - rc.sizeDelta.y * (1 - rc.pivot.y), c.localPosition.z);
                y -= rc.sizeDelta.y;
            }
        }
    }
}
