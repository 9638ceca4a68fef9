// Stand-in for Unity's uGUI (UnityEngine.UI), UnityEngine.Events and UnityEngine.EventSystems: the widgets hold their
// values and raise their events (listeners and Inspector-set persistent calls); nothing is drawn. UIPointer (stand-in only)
// sends a mouse's events to a UI object named by the host or a test.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public enum RenderMode { ScreenSpaceOverlay = 0, ScreenSpaceCamera = 1, WorldSpace = 2 }
    public class Canvas : Behaviour
    {
        public RenderMode renderMode { get; set; }
        public int sortingOrder { get; set; }
        public Camera worldCamera { get; set; }
        public bool overrideSorting { get; set; }
        public float scaleFactor { get; set; } = 1f;
    }
    public class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
        public bool interactable { get; set; } = true;
        public bool blocksRaycasts { get; set; } = true;
        public bool ignoreParentGroups { get; set; }

        /// <summary>What the enabled groups on an object and its parents allow (up to one that ignores its parents):
        /// raycasts reaching it, and its Selectables reacting.</summary>
        internal static (bool raycasts, bool interactable) Allow(GameObject go)
        {
            bool ray = true, act = true;
            for (Transform t = go.transform; t != null; t = t.parent)
            {
                bool stop = false;
                foreach (var g in t.gameObject.GetComponents<CanvasGroup>())
                {
                    if (!g.enabled) continue;
                    ray &= g.blocksRaycasts;
                    act &= g.interactable;
                    stop |= g.ignoreParentGroups;
                }
                if (stop) break;
            }
            return (ray, act);
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    [Serializable]
    public abstract class UnityEventBase
    {
        /// <summary>Calls set in the Inspector (here: in the prefab file); Instantiate copies them onto the copy's objects.</summary>
        internal List<PersistentCall> _calls = new List<PersistentCall>();
        public void RemoveAllListeners() => ClearListeners();
        internal abstract void ClearListeners();
        internal void InvokePersistent(Type[] types, object[] args)
        {
            if (_calls != null) foreach (var c in _calls.ToArray()) c.Invoke(types, args);
        }
        /// <summary>The argument types of an event type (those of its UnityEvent&lt;...&gt; base).</summary>
        internal static Type[] ArgTypes(Type t)
        {
            for (; t != null; t = t.BaseType)
                if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(UnityEvent<>)) return t.GetGenericArguments();
            return Type.EmptyTypes;
        }
    }

    /// <summary>What a persistent call passes: the event's own argument, nothing, or the value stored with it.</summary>
    internal enum PersistentListenerMode { EventDefined = 0, Void = 1, Object = 2, Int = 3, Float = 4, String = 5, Bool = 6 }

    /// <summary>One Inspector-set call: a method by name on an object, with a stored argument (as Unity keeps it).</summary>
    [Serializable]
    internal class PersistentCall
    {
        internal Object target;
        internal string method;
        internal PersistentListenerMode mode;
        internal Object objectArg;
        internal int intArg;
        internal float floatArg;
        internal string stringArg;
        internal bool boolArg;

        static readonly Dictionary<(Type, string, PersistentListenerMode, string), MethodInfo> _methods = new Dictionary<(Type, string, PersistentListenerMode, string), MethodInfo>();

        /// <summary>The method of that name whose parameters fit the mode (argTypes: the event's own, for EventDefined).</summary>
        internal static MethodInfo Find(Type t, string name, PersistentListenerMode mode, Type[] argTypes)
        {
            var key = (t, name, mode, string.Join(",", argTypes.Select(a => a.FullName)));
            if (_methods.TryGetValue(key, out var hit)) return hit;
            MethodInfo found = null;
            for (Type x = t; x != null && found == null; x = x.BaseType)
                foreach (var m in x.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && Fits(m.GetParameters(), mode, argTypes)) { found = m; break; }
            return _methods[key] = found;
        }
        static bool Fits(ParameterInfo[] ps, PersistentListenerMode mode, Type[] argTypes)
        {
            switch (mode)
            {
                case PersistentListenerMode.Void: return ps.Length == 0;
                case PersistentListenerMode.EventDefined:
                    if (ps.Length != argTypes.Length || ps.Length == 0) return false;
                    for (int i = 0; i < ps.Length; i++) if (!ps[i].ParameterType.IsAssignableFrom(argTypes[i])) return false;
                    return true;
            }
            if (ps.Length != 1) return false;
            Type p = ps[0].ParameterType;
            return mode switch
            {
                PersistentListenerMode.Object => typeof(Object).IsAssignableFrom(p),
                PersistentListenerMode.Int => p == typeof(int) || p.IsEnum,
                PersistentListenerMode.Float => p == typeof(float),
                PersistentListenerMode.String => p == typeof(string),
                _ => p == typeof(bool),
            };
        }

        internal void Invoke(Type[] types, object[] args)
        {
            if (!Object.Alive(target)) return;
            var m = Find(target.GetType(), method, mode, types);
            if (m == null) { Debug.LogError($"A persistent call finds no method {method} on {target}"); return; }
            object[] pass = mode switch
            {
                PersistentListenerMode.Void => new object[0],
                PersistentListenerMode.EventDefined => args,
                PersistentListenerMode.Object => new object[] { Object.Alive(objectArg) ? objectArg : null },
                PersistentListenerMode.Int => new object[] { m.GetParameters()[0].ParameterType.IsEnum ? Enum.ToObject(m.GetParameters()[0].ParameterType, intArg) : intArg },
                PersistentListenerMode.Float => new object[] { floatArg },
                PersistentListenerMode.String => new object[] { stringArg },
                _ => new object[] { boolArg },
            };
            try { m.Invoke(target, pass); }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException ?? e).Throw(); }
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        [NonSerialized] List<UnityAction> _listeners = new List<UnityAction>();
        public void AddListener(UnityAction a) => (_listeners ??= new List<UnityAction>()).Add(a);
        public void RemoveListener(UnityAction a) => _listeners?.Remove(a);
        internal override void ClearListeners() => _listeners?.Clear();
        public void Invoke()
        {
            InvokePersistent(Type.EmptyTypes, new object[0]);
            if (_listeners != null) foreach (var a in _listeners.ToArray()) a();
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        [NonSerialized] List<UnityAction<T0>> _listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> a) => (_listeners ??= new List<UnityAction<T0>>()).Add(a);
        public void RemoveListener(UnityAction<T0> a) => _listeners?.Remove(a);
        internal override void ClearListeners() => _listeners?.Clear();
        public void Invoke(T0 v)
        {
            InvokePersistent(new[] { typeof(T0) }, new object[] { v });
            if (_listeners != null) foreach (var a in _listeners.ToArray()) a(v);
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour
    {
        public virtual bool IsActive() => isActiveAndEnabled;
    }

    public class BaseEventData
    {
        /// <summary>
        /// The event system is ignored and currentInputModule stays null, unlike Unity.
        /// </summary>
        public BaseEventData(EventSystem es) { currentInputModule = null; }
        public object currentInputModule { get; }
        public GameObject selectedObject { get; set; }
        public bool used { get; private set; }
        public void Use() { used = true; }
    }
    public class PointerEventData : BaseEventData
    {
        public enum InputButton { Left = 0, Right = 1, Middle = 2 }
        public PointerEventData(EventSystem es) : base(es) { }
        public Vector2 position { get; set; }
        public Vector2 delta { get; set; }
        public Vector2 pressPosition { get; set; }
        public InputButton button { get; set; }
        public int pointerId { get; set; }
        public int clickCount { get; set; } = 1;
        public GameObject pointerEnter { get; set; }
        public GameObject pointerPress { get; set; }
    }
    public class AxisEventData : BaseEventData
    {
        public AxisEventData(EventSystem es) : base(es) { }
        public Vector2 moveVector { get; set; }
    }

    public interface IEventSystemHandler { }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData e); }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData e); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData e); }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData e); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData e); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData e); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData e); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData e); }
    public interface ISelectHandler : IEventSystemHandler { void OnSelect(BaseEventData e); }
    public interface IDeselectHandler : IEventSystemHandler { void OnDeselect(BaseEventData e); }
    public interface ISubmitHandler : IEventSystemHandler { void OnSubmit(BaseEventData e); }
    public interface IMoveHandler : IEventSystemHandler { void OnMove(AxisEventData e); }

    public class EventSystem : UIBehaviour
    {
        static EventSystem _current;
        /// <summary>
        /// Finds an EventSystem when the stored one is unset or destroyed; Unity sets current as an
        /// EventSystem is enabled.
        /// </summary>
        public static EventSystem current { get => Object.Alive(_current) ? _current : (_current = FindObjectOfType<EventSystem>()); set => _current = value; }
        GameObject _selected;
        /// <summary>Objects under the pointer, as the host reports them (stand-in only).</summary>
        internal GameObject _pointerOver;
        public GameObject currentSelectedGameObject => Object.Alive(_selected) ? _selected : null;
        public GameObject firstSelectedGameObject { get; set; }
        public bool sendNavigationEvents { get; set; } = true;
        public bool alreadySelecting { get; private set; }

        public void SetSelectedGameObject(GameObject go) => SetSelectedGameObject(go, new BaseEventData(this));
        public void SetSelectedGameObject(GameObject go, BaseEventData data)
        {
            // A call made while selecting returns silently; Unity logs an error for it.
            if (alreadySelecting || go == currentSelectedGameObject) return;
            alreadySelecting = true;
            var old = currentSelectedGameObject;
            if (old != null) ExecuteEvents.Execute<IDeselectHandler>(old, data, (h, d) => h.OnDeselect(d));
            _selected = go;
            if (go != null) ExecuteEvents.Execute<ISelectHandler>(go, data, (h, d) => h.OnSelect(d));
            alreadySelecting = false;
        }
        public bool IsPointerOverGameObject() => _pointerOver != null;
        /// <summary>
        /// The pointer id is ignored: any id reports the one pointer UIPointer drives.
        /// </summary>
        public bool IsPointerOverGameObject(int pointerId) => IsPointerOverGameObject();
    }

    public static class ExecuteEvents
    {
        public delegate void EventFunction<T>(T handler, BaseEventData eventData);
        /// <summary>Calls the handler on every active component of the object that implements T.</summary>
        public static bool Execute<T>(GameObject target, BaseEventData data, EventFunction<T> f) where T : IEventSystemHandler
        {
            if (target == null) return false;
            bool any = false;
            foreach (var h in target.GetComponents<T>())
            {
                if (h is Behaviour b && !b.isActiveAndEnabled) continue;
                any = true;
                try { f(h, data); } catch (Exception e) { PlayerLoop.Record(e); }
            }
            return any;
        }
        public static GameObject ExecuteHierarchy<T>(GameObject root, BaseEventData data, EventFunction<T> f) where T : IEventSystemHandler
        {
            for (Transform t = root?.transform; t != null; t = t.parent)
                if (Execute(t.gameObject, data, f)) return t.gameObject;
            return null;
        }
        /// <summary>The object itself or the first parent with an active handler of T.</summary>
        internal static GameObject GetEventHandler<T>(GameObject root) where T : IEventSystemHandler
        {
            if (!Object.Alive(root)) return null;
            for (Transform t = root.transform; t != null; t = t.parent)
                if (t.gameObject.GetComponents<T>().Any(h => !(h is Behaviour b) || b.isActiveAndEnabled)) return t.gameObject;
            return null;
        }
        public static EventFunction<IPointerClickHandler> pointerClickHandler => (h, d) => h.OnPointerClick((PointerEventData)d);
        public static EventFunction<IPointerDownHandler> pointerDownHandler => (h, d) => h.OnPointerDown((PointerEventData)d);
        public static EventFunction<IPointerUpHandler> pointerUpHandler => (h, d) => h.OnPointerUp((PointerEventData)d);
        public static EventFunction<IPointerEnterHandler> pointerEnterHandler => (h, d) => h.OnPointerEnter((PointerEventData)d);
        public static EventFunction<IPointerExitHandler> pointerExitHandler => (h, d) => h.OnPointerExit((PointerEventData)d);
        public static EventFunction<ISubmitHandler> submitHandler => (h, d) => h.OnSubmit(d);
    }

    /// <summary>
    /// Empty: it holds no triggers and handles no events, unlike Unity's.
    /// </summary>
    public class EventTrigger : MonoBehaviour { }

    /// <summary>Stand-in only: what a mouse (or a finger) does to the UI, for the host and tests. The object is named rather
    /// than hit by position: the active object of that name that no CanvasGroup blocks (raycasts or interaction off),
    /// preferring objects under a Canvas, the last in depth-first sibling order (topmost). Events go as Unity's input
    /// module sends them; the left mouse button is pressed for the coming frame, and IsPointerOverGameObject is true from
    /// the press until the frame after the release.</summary>
    public static class UIPointer
    {
        static PointerEventData _data;
        static GameObject _over, _pressed, _drag, _hover;
        static bool _dragging, _hooked;
        static EventSystem _heldBy;
        static int _releaseAt = int.MaxValue;

        /// <summary>Why the last Find (or a call that uses it) found nothing.</summary>
        public static string Problem { get; private set; }

        public static GameObject Find(string name)
        {
            Problem = null;
            GameObject best = null;
            bool bestUnderCanvas = false, seen = false;
            foreach (var go in GameObject.AllLoaded())
            {
                if ((go.name != name && !Labelled(go, name)) || !go.activeInHierarchy) continue;
                seen = true;
                var (ray, act) = CanvasGroup.Allow(go);
                if (!ray || !act) continue;
                bool underCanvas = go.GetComponentInParent<Canvas>(true) != null;
                if (underCanvas || !bestUnderCanvas) { best = go; bestUnderCanvas = underCanvas; }
            }
            if (best == null) Problem = seen ? $"{name} is blocked by a CanvasGroup" : $"no active object named {name}";
            return best;
        }

        /// <summary>A button whose own child Text reads name (for copies of one item prefab that differ only in their label).</summary>
        static bool Labelled(GameObject go, string name)
        {
            if (go.GetComponent<UnityEngine.UI.Selectable>() == null) return false;
            foreach (Transform c in go.transform) if (c.GetComponent<UnityEngine.UI.Text>() is UnityEngine.UI.Text t && t.text == name) return true;
            return false;
        }

        /// <summary>Press and release on the named object.</summary>
        public static bool Click(string name)
        {
            if (!Down(name)) return false;
            Up();
            return true;
        }

        /// <summary>Presses on the named object, at a screen position (default: the object's own position).</summary>
        public static bool Down(string name, Vector2? at = null)
        {
            var go = Find(name);
            if (go == null) return false;
            if (_data != null) Up();
            var es = EventSystem.current;
            var d = new PointerEventData(es) { button = PointerEventData.InputButton.Left, position = at ?? (Vector2)go.transform.position };
            d.pressPosition = d.position;
            Hover(go, d);
            Hold(es, go);
            InputSystem.Mouse.current.leftButton.Set(true);
            // a press elsewhere than the selection clears it; a Selectable pressed selects itself
            if (es != null && ExecuteEvents.GetEventHandler<ISelectHandler>(go) != es.currentSelectedGameObject) es.SetSelectedGameObject(null, d);
            _pressed = ExecuteEvents.ExecuteHierarchy(go, d, ExecuteEvents.pointerDownHandler) ?? ExecuteEvents.GetEventHandler<IPointerClickHandler>(go);
            d.pointerPress = _pressed;
            _drag = ExecuteEvents.GetEventHandler<IDragHandler>(go);
            _over = go;
            _dragging = false;
            _data = d;
            return true;
        }

        /// <summary>Drags the named slider's handle to where the value lies, as a mouse does: a press on the handle, a drag,
        /// a release.</summary>
        public static bool DragSlider(string name, float value)
        {
            var s = Find(name)?.GetComponent<UnityEngine.UI.Slider>();
            if (s == null) { Problem ??= $"{name} is no slider"; return false; }
            if (!Down(name, s.PositionOf(s.normalizedValue))) return false;
            Drag(s.PositionOf(Mathf.InverseLerp(s.minValue, s.maxValue, value)));
            Up();
            return true;
        }

        /// <summary>Moves the pressed pointer to a screen position, dragging what the press landed on.</summary>
        public static void Drag(Vector2 to)
        {
            var d = _data;
            if (d == null) return;
            d.delta = to - d.position;
            d.position = to;
            if (_drag == null) return;
            // The drag begins at the first move; Unity's input module waits for a drag threshold
            // and sends initializePotentialDrag at the press.
            if (!_dragging) { _dragging = true; ExecuteEvents.Execute<IBeginDragHandler>(_drag, d, (h, e) => h.OnBeginDrag((PointerEventData)e)); }
            ExecuteEvents.Execute<IDragHandler>(_drag, d, (h, e) => h.OnDrag((PointerEventData)e));
        }

        /// <summary>Releases the pointer: up to what was pressed, then a click if it was not dragged.</summary>
        public static void Up()
        {
            var d = _data;
            if (d == null) return;
            _data = null;
            ExecuteEvents.Execute(_pressed, d, ExecuteEvents.pointerUpHandler);
            var click = ExecuteEvents.GetEventHandler<IPointerClickHandler>(_over);
            // Any drag cancels the click here; Unity's input module cancels it only when the
            // dragged object differs from the pressed one.
            if (!_dragging && click != null && click == _pressed) ExecuteEvents.Execute(click, d, ExecuteEvents.pointerClickHandler);
            if (_dragging) ExecuteEvents.Execute<IEndDragHandler>(_drag, d, (h, e) => h.OnEndDrag((PointerEventData)e));
            InputSystem.Mouse.current.leftButton.Set(false);
            _releaseAt = Time.frameCount + 1;
        }

        /// <summary>A click on no UI object: leaves the hovered objects and clears the selection.</summary>
        public static void ClickNothing()
        {
            if (_data != null) Up();
            var es = EventSystem.current;
            Hover(null, new PointerEventData(es));
            Hold(es, null);
            _releaseAt = Time.frameCount + 1;
            es?.SetSelectedGameObject(null);
            InputSystem.Mouse.current.leftButton.Set(true);
            InputSystem.Mouse.current.leftButton.Set(false);
        }

        /// <summary>Selects the named object, as keyboard or pad navigation would.</summary>
        public static bool Select(string name)
        {
            var go = Find(name);
            if (go == null) return false;
            EventSystem.current?.SetSelectedGameObject(go);
            return true;
        }

        /// <summary>Submits the selected object (the submit key); false when nothing is selected.</summary>
        public static bool Submit()
        {
            var es = EventSystem.current;
            var go = es?.currentSelectedGameObject;
            if (go == null) return false;
            ExecuteEvents.Execute(go, new BaseEventData(es), ExecuteEvents.submitHandler);
            return true;
        }

        static List<GameObject> Chain(GameObject go)
        {
            var r = new List<GameObject>();
            if (Object.Alive(go)) for (Transform t = go.transform; t != null; t = t.parent) r.Add(t.gameObject);
            return r;
        }
        /// <summary>Exit to the objects the pointer leaves, enter to those it comes over (the object and its parents).</summary>
        static void Hover(GameObject go, PointerEventData d)
        {
            if (go == _hover && go != null) return;
            List<GameObject> was = Chain(_hover), now = Chain(go);
            foreach (var o in was) if (!now.Contains(o)) ExecuteEvents.Execute(o, d, ExecuteEvents.pointerExitHandler);
            foreach (var o in now) if (!was.Contains(o)) ExecuteEvents.Execute(o, d, ExecuteEvents.pointerEnterHandler);
            _hover = go;
            d.pointerEnter = go;
        }

        static void Hold(EventSystem es, GameObject go)
        {
            if (!_hooked) { _hooked = true; PlayerLoop.AfterUpdate += Tick; }
            if (Object.Alive(_heldBy)) _heldBy._pointerOver = null;
            _heldBy = es;
            _releaseAt = int.MaxValue;
            if (es != null) es._pointerOver = go;
        }
        static void Tick()
        {
            if (_heldBy is null || Time.frameCount < _releaseAt) return;
            _heldBy._pointerOver = null;
            _heldBy = null;
        }
    }
}

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        public virtual Color color { get; set; } = Color.white;
        /// <summary>
        /// UIPointer.Find picks objects by name and never reads this; in Unity a false value keeps
        /// the graphic from receiving pointer events.
        /// </summary>
        public bool raycastTarget { get; set; } = true;
        public Material material { get; set; }
        public RectTransform rectTransform => transform as RectTransform;
        public Canvas canvas => GetComponentInParent<Canvas>();
        /// <summary>
        /// Sets color's alpha at once, ignoring duration; Unity fades the rendered alpha over time
        /// and leaves color alone.
        /// </summary>
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) { var c = color; c.a = alpha; color = c; }
        public void SetAllDirty() { }
    }
    public abstract class MaskableGraphic : Graphic { public bool maskable { get; set; } = true; }

    public class Image : MaskableGraphic
    {
        public enum Type { Simple = 0, Sliced = 1, Tiled = 2, Filled = 3 }
        public enum FillMethod { Horizontal = 0, Vertical = 1, Radial90 = 2, Radial180 = 3, Radial360 = 4 }
        public Sprite sprite { get; set; }
        /// <summary>
        /// An alias for sprite: in Unity an override leaves sprite unchanged, and setting it to
        /// null shows sprite again.
        /// </summary>
        public Sprite overrideSprite { get => sprite; set => sprite = value; }
        public float fillAmount { get => _fill; set => _fill = Mathf.Clamp01(value); }
        float _fill = 1f;
        public Type type { get; set; }
        public FillMethod fillMethod { get; set; }
        public bool fillClockwise { get; set; } = true;
        public bool preserveAspect { get; set; }
        /// <summary>
        /// Does nothing; Unity sizes the rect to the sprite's pixels.
        /// </summary>
        public void SetNativeSize() { }
    }
    public class RawImage : MaskableGraphic { public Texture texture { get; set; } }

    public class Text : MaskableGraphic
    {
        public virtual string text { get; set; } = "";
        public int fontSize { get; set; } = 14;
        public Font font { get; set; }
        public TextAnchor alignment { get; set; }
        public bool supportRichText { get; set; } = true;
        /// <summary>
        /// Estimated from the character count: 10 characters at size 14 give 84, and size 14 gives
        /// a preferredHeight of 16.8; Unity measures the font's glyphs.
        /// </summary>
        public float preferredWidth => text.Length * fontSize * 0.6f;
        public float preferredHeight => fontSize * 1.2f;
    }
    public class Font : Object { }

    public class Selectable : UIBehaviour, IPointerDownHandler
    {
        public bool interactable { get; set; } = true;
        public Graphic targetGraphic { get; set; }
        public Image image { get => targetGraphic as Image; set => targetGraphic = value; }
        public virtual void Select() => EventSystem.current?.SetSelectedGameObject(gameObject);
        /// <summary>Off when a CanvasGroup over it turns interaction off, as in Unity.</summary>
        public bool IsInteractable() => interactable && isActiveAndEnabled && CanvasGroup.Allow(gameObject).interactable;
        /// <summary>A press selects it.</summary>
        public virtual void OnPointerDown(PointerEventData e) { if (IsInteractable()) EventSystem.current?.SetSelectedGameObject(gameObject, e); }
    }

    public class Button : Selectable, IPointerClickHandler, ISubmitHandler
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
        /// <summary>
        /// Any button fires onClick here; Unity's Button fires it for the left button only.
        /// </summary>
        public virtual void OnPointerClick(PointerEventData e) { if (IsInteractable()) onClick.Invoke(); }
        public virtual void OnSubmit(BaseEventData e) { if (IsInteractable()) onClick.Invoke(); }
    }

    public class Toggle : Selectable, IPointerClickHandler, ISubmitHandler
    {
        [Serializable] public class ToggleEvent : UnityEvent<bool> { }
        public ToggleEvent onValueChanged { get; set; } = new ToggleEvent();
        public Graphic graphic { get; set; }
        /// <summary>
        /// Group is only stored: turning one toggle on does not turn the group's others off, and
        /// allowSwitchOff is never checked, unlike Unity.
        /// </summary>
        public ToggleGroup group { get; set; }
        bool _isOn = true;
        public bool isOn { get => _isOn; set { if (_isOn == value) return; _isOn = value; onValueChanged.Invoke(value); } }
        public void SetIsOnWithoutNotify(bool v) { _isOn = v; }
        public virtual void OnPointerClick(PointerEventData e) { if (IsInteractable()) isOn = !isOn; }
        public virtual void OnSubmit(BaseEventData e) { if (IsInteractable()) isOn = !isOn; }
    }
    public class ToggleGroup : UIBehaviour { public bool allowSwitchOff { get; set; } }

    public class Slider : Selectable, IDragHandler
    {
        public enum Direction { LeftToRight = 0, RightToLeft = 1, BottomToTop = 2, TopToBottom = 3 }
        [Serializable] public class SliderEvent : UnityEvent<float> { }
        public SliderEvent onValueChanged { get; set; } = new SliderEvent();
        public float minValue { get; set; }
        public float maxValue { get; set; } = 1f;
        public bool wholeNumbers { get; set; }
        public Direction direction { get; set; }
        public RectTransform fillRect { get; set; }
        public RectTransform handleRect { get; set; }
        float _value;
        public float value { get => _value; set => Set(value, true); }
        public float normalizedValue { get => maxValue != minValue ? (_value - minValue) / (maxValue - minValue) : 0; set => this.value = Mathf.Lerp(minValue, maxValue, value); }
        public void SetValueWithoutNotify(float v) => Set(v, false);
        void Set(float v, bool notify)
        {
            v = Mathf.Clamp(v, minValue, maxValue);
            if (wholeNumbers) v = Mathf.Round(v);
            if (_value == v) return;
            _value = v;
            if (notify) onValueChanged.Invoke(v);
        }
        /// <summary>A press or a drag with the left button puts the value where the pointer is along the rect, as in Unity.</summary>
        public override void OnPointerDown(PointerEventData e) { base.OnPointerDown(e); OnDrag(e); }
        /// <summary>
        /// A press calls this too, so the value jumps to the pointer even when the press lands on
        /// the handle; Unity keeps the handle's offset so such a press does not move the value.
        /// </summary>
        public void OnDrag(PointerEventData e) { if (MayDrag(e)) normalizedValue = NormalizedAt(e.position); }
        bool MayDrag(PointerEventData e) => IsInteractable() && e.button == PointerEventData.InputButton.Left;
        bool Reversed => direction == Direction.RightToLeft || direction == Direction.TopToBottom;
        /// <summary>
        /// Ends, below, uses the slider's own rect and compares screen positions with its world
        /// corners, which agree only where world units are screen pixels; Unity measures along the
        /// handle's or fill's parent rect through the canvas camera.
        /// </summary>
        int Axis => direction == Direction.LeftToRight || direction == Direction.RightToLeft ? 0 : 1;
        (Vector3 min, Vector3 max) Ends { get { var r = ((RectTransform)transform).rect; return (transform.TransformPoint(r.position), transform.TransformPoint(r.position + r.size)); } }
        /// <summary>The normalized value at a screen position: 0 at the rect's start edge, 1 at its end.</summary>
        public float NormalizedAt(Vector2 p) { var (a, b) = Ends; float t = Mathf.InverseLerp(a[Axis], b[Axis], p[Axis]); return Reversed ? 1 - t : t; }
        /// <summary>The screen position of a normalized value, on the rect's middle line.</summary>
        public Vector2 PositionOf(float normalized)
        {
            var (a, b) = Ends;
            Vector2 p = (a + b) / 2;
            p[Axis] = Mathf.Lerp(a[Axis], b[Axis], Reversed ? 1 - normalized : normalized);
            return p;
        }
    }

    /// <summary>
    /// value is neither clamped to 0..1 nor reported, and there is no onValueChanged; Unity has
    /// both.
    /// </summary>
    public class Scrollbar : Selectable { public float value { get; set; } public float size { get; set; } }
    public class ScrollRect : UIBehaviour
    {
        public RectTransform content { get; set; }
        /// <summary>
        /// The three positions are separate values and move no content; in Unity normalizedPosition
        /// is the horizontal and vertical pair and scrolls the content.
        /// </summary>
        public Vector2 normalizedPosition { get; set; }
        public float verticalNormalizedPosition { get; set; }
        public float horizontalNormalizedPosition { get; set; }
    }

    public class InputField : Selectable
    {
        [Serializable] public class SubmitEvent : UnityEvent<string> { }
        [Serializable] public class OnChangeEvent : UnityEvent<string> { }
        public SubmitEvent onSubmit { get; set; } = new SubmitEvent();
        public SubmitEvent onEndEdit { get; set; } = new SubmitEvent();
        public OnChangeEvent onValueChanged { get; set; } = new OnChangeEvent();
        public Text textComponent { get; set; }
        string _text = "";
        /// <summary>
        /// textComponent is not updated, and nothing here raises onSubmit or onEndEdit; Unity shows
        /// the text in textComponent and raises onEndEdit when editing ends.
        /// </summary>
        public string text { get => _text; set { value ??= ""; if (_text == value) return; _text = value; onValueChanged.Invoke(value); } }
        public void SetTextWithoutNotify(string v) { _text = v ?? ""; }
        public bool isFocused { get; private set; }
        public void ActivateInputField() { isFocused = true; }
        public void DeactivateInputField() { isFocused = false; }
    }

    /// <summary>
    /// These layout types arrange nothing, and ForceRebuildLayoutImmediate does nothing; in Unity
    /// they size and place children.
    /// </summary>
    public class LayoutGroup : UIBehaviour { }
    public class HorizontalLayoutGroup : LayoutGroup { public float spacing { get; set; } }
    public class VerticalLayoutGroup : LayoutGroup { public float spacing { get; set; } }
    public class GridLayoutGroup : LayoutGroup { public Vector2 cellSize { get; set; } public Vector2 spacing { get; set; } }
    public class ContentSizeFitter : UIBehaviour { }
    /// <summary>
    /// Masks hide and clip nothing here.
    /// </summary>
    public class Mask : UIBehaviour { }
    public class RectMask2D : UIBehaviour { }
    public class Outline : UIBehaviour { public Color effectColor { get; set; } }
    public class Shadow : UIBehaviour { public Color effectColor { get; set; } }
    public class CanvasScaler : UIBehaviour { }
    public class GraphicRaycaster : UIBehaviour { }
    public static class LayoutRebuilder { public static void ForceRebuildLayoutImmediate(RectTransform r) { } }
}

namespace UnityEngine
{
    public enum TextAnchor { UpperLeft = 0, UpperCenter = 1, UpperRight = 2, MiddleLeft = 3, MiddleCenter = 4, MiddleRight = 5, LowerLeft = 6, LowerCenter = 7, LowerRight = 8 }
}
