// Stand-in for Unity's Input System (UnityEngine.InputSystem): a keyboard, a mouse and a gamepad whose controls the
// host and tests press (stand-in only: ButtonControl.Set, StickControl.Set, Keyboard.Press/Release), and input actions
// bound by control paths ("<Keyboard>/space", "<Gamepad>/buttonSouth", "<Gamepad>/*"). A control pressed between two
// frames counts as pressed this frame in the next frame only; actions fire started/performed/canceled after Update.
// PlayerLoop.Reset (through Application.quitting) releases every control and disables every action.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.InputSystem.Controls
{
    public class ButtonControl : InputControl
    {
        internal bool _down;
        internal int _pressedFrame = -1, _releasedFrame = -1;
        public bool isPressed => _down;
        public bool wasPressedThisFrame => _pressedFrame == Time.frameCount;
        public bool wasReleasedThisFrame => _releasedFrame == Time.frameCount;
        public float ReadValue() => _down ? 1f : 0f;
        internal override Vector2 Value => new Vector2(ReadValue(), 0);
        /// <summary>Stand-in only: press or release as of the coming frame.</summary>
        public void Set(bool down)
        {
            if (down == _down) return;
            _down = down;
            if (down) _pressedFrame = Time.frameCount + 1; else _releasedFrame = Time.frameCount + 1;
            device?.Changed(this);
        }
        internal override void Clear() { _down = false; _pressedFrame = _releasedFrame = -1; }
    }

    public class StickControl : InputControl
    {
        Vector2 _value;
        /// <summary>
        /// The value is only clamped to length 1 with no deadzone, unlike Unity's gamepad sticks,
        /// whose default deadzone processing makes small tilts read as zero.
        /// </summary>
        public Vector2 ReadValue() => _value;
        internal override Vector2 Value => _value;
        /// <summary>Stand-in only: tilt the stick (each axis -1..1).</summary>
        public void Set(Vector2 value) { _value = Vector2.ClampMagnitude(value, 1f); }
        internal override void Clear() { _value = Vector2.zero; }
    }
}

namespace UnityEngine.InputSystem
{
    using UnityEngine.InputSystem.Controls;

    public abstract class InputControl
    {
        public string name { get; internal set; }
        public InputDevice device { get; internal set; }
        internal abstract Vector2 Value { get; }
        internal abstract void Clear();
        public override string ToString() => "<" + device?.layout + ">/" + name;
    }

    public abstract class InputDevice
    {
        internal readonly List<InputControl> _controls = new List<InputControl>();
        public string layout { get; }
        protected InputDevice(string layout) { this.layout = layout; InputSystem.AddDevice(this); }
        internal T Add<T>(string name, T control) where T : InputControl
        {
            control.name = name;
            control.device = this;
            _controls.Add(control);
            return control;
        }
        internal virtual void Changed(InputControl control) { }
    }

    /// <summary>Keys by <see cref="Key"/>; a key's control name is the enum name with a lower-case first letter.</summary>
    public enum Key
    {
        /// <summary>
        /// Numbering starts with Space at 0 and there is no None member, so the integer values
        /// differ from Unity's Key enum, where None is 0 and Space is 1.
        /// </summary>
        Space, Enter, Tab, Escape, Backspace, Backquote, LeftShift, RightShift, LeftCtrl, RightCtrl, LeftAlt, RightAlt,
        LeftArrow, RightArrow, UpArrow, DownArrow,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Digit1, Digit2, Digit3, Digit4, Digit5, Digit6, Digit7, Digit8, Digit9, Digit0,
        F1, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
    }

    public class Keyboard : InputDevice
    {
        public static Keyboard current { get; } = new Keyboard();
        readonly Dictionary<Key, ButtonControl> _keys = new Dictionary<Key, ButtonControl>();
        /// <summary>Pressed while any key is held.</summary>
        public ButtonControl anyKey { get; }

        Keyboard() : base("Keyboard")
        {
            foreach (Key k in Enum.GetValues(typeof(Key)))
            {
                string n = k.ToString();
                _keys[k] = Add(char.ToLowerInvariant(n[0]) + n.Substring(1), new ButtonControl());
            }
            anyKey = Add("anyKey", new ButtonControl());
        }
        public ButtonControl this[Key key] => _keys[key];
        /// <summary>Stand-in only: press or release a key as of the coming frame.</summary>
        public void Press(Key key) => _keys[key].Set(true);
        public void Release(Key key) => _keys[key].Set(false);
        internal override void Changed(InputControl control)
        {
            if (control != anyKey) anyKey.Set(_keys.Values.Any(k => k.isPressed));
        }
    }

    public class Mouse : InputDevice
    {
        public static Mouse current { get; } = new Mouse();
        /// <summary>
        /// Only two buttons exist here; Unity's mouse also has position, delta, scroll and a middle
        /// button.
        /// </summary>
        public ButtonControl leftButton { get; }
        public ButtonControl rightButton { get; }
        Mouse() : base("Mouse")
        {
            leftButton = Add("leftButton", new ButtonControl());
            rightButton = Add("rightButton", new ButtonControl());
        }
    }

    /// <summary>One pad, always connected. Controls by path name: InputSystem.FindControl("&lt;Gamepad&gt;/buttonSouth").</summary>
    public class Gamepad : InputDevice
    {
        /// <summary>
        /// Unity gives null here when no gamepad is connected; in this stub current is never null.
        /// </summary>
        public static Gamepad current { get; } = new Gamepad();
        Gamepad() : base("Gamepad")
        {
            // Triggers are plain buttons here, reading only 0 or 1, while Unity's trigger controls
            // report analog values between 0 and 1; the d-pad exists only as the four "dpad/..."
            // buttons, so "<Gamepad>/dpad" alone matches nothing.
            foreach (string n in new[] { "buttonSouth", "buttonEast", "buttonWest", "buttonNorth", "leftShoulder", "rightShoulder",
                "leftTrigger", "rightTrigger", "start", "select", "leftStickPress", "rightStickPress", "dpad/up", "dpad/down", "dpad/left", "dpad/right" })
                Add(n, new ButtonControl());
            Add("leftStick", new StickControl());
        }
    }

    public static class InputSystem
    {
        static readonly List<InputDevice> _devices = new List<InputDevice>();
        internal static readonly List<InputAction> _enabled = new List<InputAction>();

        static InputSystem()
        {
            PlayerLoop.AfterUpdate += () => { foreach (var a in _enabled.ToArray()) a.Evaluate(); };
            Application.quitting += () =>
            {
                foreach (var d in _devices) foreach (var c in d._controls) c.Clear();
                foreach (var a in _enabled.ToArray()) a.Disable();
            };
        }
        internal static void AddDevice(InputDevice device) => _devices.Add(device);

        /// <summary>Controls matching "&lt;Layout&gt;/name"; "&lt;Layout&gt;/*" matches all of the device's controls.</summary>
        public static InputControl[] FindControls(string path)
        {
            int end = path.IndexOf('>');
            if (!path.StartsWith("<") || end < 0 || end + 2 > path.Length) throw new ArgumentException("Bad control path: " + path);
            string layout = path.Substring(1, end - 1), name = path.Substring(end + 2);
            // Touching the devices makes sure each has registered itself.
            var all = new InputDevice[] { Keyboard.current, Mouse.current, Gamepad.current };
            // The layout must match in case exactly and only the name is compared without case,
            // while Unity matches control paths without regard to case throughout.
            return all.Where(d => d.layout == layout).SelectMany(d => d._controls)
                .Where(c => name == "*" || string.Equals(c.name, name, StringComparison.OrdinalIgnoreCase)).ToArray();
        }
        public static InputControl FindControl(string path) => FindControls(path).FirstOrDefault();
    }

    public class InputActionMap
    {
        readonly List<InputAction> _actions = new List<InputAction>();
        public string name { get; }
        public InputActionMap(string name) { this.name = name; }
        public IReadOnlyList<InputAction> actions => _actions;
        public InputAction AddAction(string name, string binding = null)
        {
            var a = new InputAction(name, binding);
            _actions.Add(a);
            return a;
        }
        public void Enable() { foreach (var a in _actions) a.Enable(); }
        public void Disable() { foreach (var a in _actions) a.Disable(); }
    }

    public class InputAction
    {
        internal class Binding
        {
            public InputControl[] controls;
            /// <summary>2DVector parts: controls of Up/Down/Left/Right.</summary>
            public Dictionary<string, InputControl> parts;
            public Vector2 Value()
            {
                if (parts == null) return controls.Select(c => c.Value).OrderByDescending(v => v.sqrMagnitude).FirstOrDefault();
                float P(string p) => parts.TryGetValue(p, out var c) ? c.Value.x : 0f;
                return new Vector2(P("right") - P("left"), P("up") - P("down")).normalized;
            }
            public IEnumerable<InputControl> All => parts == null ? controls : parts.Values;
        }

        public struct CallbackContext
        {
            public InputAction action { get; internal set; }
        }

        public struct CompositeSyntax
        {
            readonly Binding _binding;
            internal CompositeSyntax(Binding binding) { _binding = binding; }
            public CompositeSyntax With(string name, string binding)
            {
                _binding.parts[name.ToLowerInvariant()] = Resolve(binding)[0];
                return this;
            }
        }

        readonly List<Binding> _bindings = new List<Binding>();
        bool _actuated;
        public string name { get; }
        public bool enabled { get; private set; }
        public event Action<CallbackContext> started, performed, canceled;

        public InputAction(string name = null, string binding = null)
        {
            this.name = name;
            if (binding != null) AddBinding(binding);
        }

        static InputControl[] Resolve(string path)
        {
            var found = InputSystem.FindControls(path);
            if (found.Length == 0) throw new ArgumentException("No control at " + path);
            return found;
        }
        public void AddBinding(string path) => _bindings.Add(new Binding { controls = Resolve(path) });
        public CompositeSyntax AddCompositeBinding(string composite)
        {
            if (composite != "2DVector") throw new NotSupportedException(composite);
            var b = new Binding { parts = new Dictionary<string, InputControl>() };
            _bindings.Add(b);
            return new CompositeSyntax(b);
        }

        public void Enable()
        {
            if (enabled) return;
            enabled = true;
            _actuated = false;
            InputSystem._enabled.Add(this);
        }
        public void Disable()
        {
            if (!enabled) return;
            enabled = false;
            InputSystem._enabled.Remove(this);
        }

        /// <summary>The value of the most actuated binding: a Vector2, or its x as a float (1 for a pressed button).</summary>
        public T ReadValue<T>() where T : struct
        {
            Vector2 v = enabled ? _bindings.Select(b => b.Value()).OrderByDescending(x => x.sqrMagnitude).FirstOrDefault() : Vector2.zero;
            if (typeof(T) == typeof(Vector2)) return (T)(object)v;
            if (typeof(T) == typeof(float)) return (T)(object)v.x;
            throw new InvalidOperationException("ReadValue<" + typeof(T).Name + "> not supported");
        }
        /// <summary>True in the one frame after a bound button went down.</summary>
        public bool WasPressedThisFrame() => enabled && _bindings.SelectMany(b => b.All).OfType<ButtonControl>().Any(c => c.wasPressedThisFrame);

        /// <summary>Called by the stand-in after Update each frame: started and performed when the action becomes
        /// actuated (or a button was tapped since the last frame), canceled when nothing bound is actuated any more.</summary>
        internal void Evaluate()
        {
            bool on = _bindings.Any(b => b.Value() != Vector2.zero);
            // Performed fires once per actuation; an action of Unity's default Value type fires
            // performed again each time its value changes while it stays actuated.
            if (!_actuated && (on || WasPressedThisFrame()))
            {
                _actuated = true;
                Fire(started);
                Fire(performed);
            }
            if (_actuated && !on)
            {
                _actuated = false;
                Fire(canceled);
            }
        }
        void Fire(Action<CallbackContext> e)
        {
            if (e == null || !enabled) return;
            foreach (Action<CallbackContext> d in e.GetInvocationList())
            {
                try { d(new CallbackContext { action = this }); }
                catch (Exception ex) { PlayerLoop.Record(ex); }
            }
        }
    }
}
