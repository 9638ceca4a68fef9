/// <summary>
/// Option enums for the joystick type and the allowed input axes.
/// </summary>
public enum JoystickType { Fixed, Floating, Dynamic}
public enum AxisOptions { Both, Horizontal, Vertical }
