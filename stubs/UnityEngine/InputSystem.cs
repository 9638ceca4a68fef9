// Stand-in for Unity's Input System (UnityEngine.InputSystem): devices whose buttons the host and tests press.
using System.Collections.Generic;

namespace UnityEngine.InputSystem.Controls
{
    public class ButtonControl
    {
        internal bool _down;
        internal int _pressedFrame = -1, _releasedFrame = -1;
        public bool isPressed => _down;
        public bool wasPressedThisFrame => _pressedFrame == Time.frameCount;
        public bool wasReleasedThisFrame => _releasedFrame == Time.frameCount;
        public float ReadValue() => _down ? 1f : 0f;
        /// <summary>Stand-in only: press or release as of the coming frame.</summary>
        public void Set(bool down)
        {
            if (down == _down) return;
            _down = down;
            if (down) _pressedFrame = Time.frameCount + 1; else _releasedFrame = Time.frameCount + 1;
        }
    }
}

namespace UnityEngine.InputSystem
{
    using UnityEngine.InputSystem.Controls;

    public abstract class InputDevice { }

    public class Mouse : InputDevice
    {
        public static Mouse current { get; } = new Mouse();
        public ButtonControl leftButton { get; } = new ButtonControl();
        public ButtonControl rightButton { get; } = new ButtonControl();
    }
}
