/*
 * Turns keyboard, gamepad and touch input into one set of C# events. Init creates a single
 * HMLInput and wires each gameplay action's started callback to a public F_Key_Down_ method that
 * raises the matching event. For jump and the three attacks it also wires canceled to an F_Key_Up_
 * method, and then it enables the maps. Touch buttons call the same public methods, so subscribers
 * cannot tell the sources apart. Horizontal and Vertical prefer the on-screen joystick and fall
 * back to the 移动 action.
 */
using System;
using BELTELIO;
using UnityEngine;
using UnityEngine.InputSystem;

/// <summary>
/// 输入管理/ 按键(键盘、手柄)和触屏按钮都变成同一组_Key_Down_/_Key_Up_事件; 移动轴来自按键、手柄摇杆或屏幕摇杆/
/// </summary>
public class MyInputManager : BELTELIO_MonoSingleton<MyInputManager>
{
    public HMLInput _HMLInput;
    /// <summary>
    /// 同一份输入动作(法术轮盘用它的QUASARELPaly)/
    /// </summary>
    public HMLInput _QUASARELInput;
    /// <summary>
    /// 屏幕摇杆, 由UI_InGame_Main按设置换成固定或自由摇杆/
    /// </summary>
    public Joystick _摇杆;

    public event Action _Key_Down_交互, _Key_Down_ESC, _Key_Down_翻滚, _Key_Down_修行, _Key_Down_饮酒, _Key_Down_定身术,
        _Key_Down_隐身, _Key_Down_猴子猴孙, _Key_Down_化形, _Key_Down_精魄, _Key_Down_跳跃, _Key_Down_轻攻击,
        _Key_Down_棍花, _Key_Down_重攻击, _Key_Down_AK, _Key_Down_出租云, _Key_Down_Any键盘, _Key_Down_Any手柄;
    public event Action _Key_Up_跳跃, _Key_Up_轻攻击, _Key_Up_棍花, _Key_Up_重攻击;

    /// <summary>
    /// 屏幕摇杆有输入时用它, 否则用按键/手柄摇杆/
    /// </summary>
    public static float Horizontal => F_Get移动().x;
    public static float Vertical => F_Get移动().y;

    /// <summary>
    /// Returns zero when there is no instance or before Init. A nonzero _摇杆 direction wins even
    /// while keys or the stick are held.
    /// </summary>
    static Vector2 F_Get移动()
    {
        MyInputManager m = Instance;
        if (m == null) return Vector2.zero;
        if (m._摇杆 != null && m._摇杆.Direction != Vector2.zero) return m._摇杆.Direction;
        if (m._HMLInput == null) return Vector2.zero;
        return m._HMLInput.HMLPaly.移动.ReadValue<Vector2>();
    }

    /// <summary>
    /// 启动时(Launcher)调用一次: 建立输入动作并把按键绑到事件上/
    /// </summary>
    public void Init()
    {
        // The guard makes repeat calls do nothing, so callbacks are never bound twice.
        if (_HMLInput != null) return;
        _HMLInput = new HMLInput();
        // Both fields point to the same object, so enabling or disabling through either one
        // affects both maps.
        _QUASARELInput = _HMLInput;
        HMLInput.HMLPalyActions k = _HMLInput.HMLPaly;
        F_绑定(k.交互, F_Key_Down_交互);
        // ESC, Any键盘 and Any手柄 have no public F_Key_Down_ method, so touch buttons cannot raise
        // them.
        F_绑定(k.ESC, () => _Key_Down_ESC?.Invoke());
        F_绑定(k.翻滚, F_Key_Down_翻滚);
        F_绑定(k.修行, F_Key_Down_修行);
        F_绑定(k.饮酒, F_Key_Down_饮酒);
        F_绑定(k.定身术, F_Key_Down_定身术);
        F_绑定(k.隐身, F_Key_Down_隐身);
        F_绑定(k.猴子猴孙, F_Key_Down_猴子猴孙);
        F_绑定(k.化形, F_Key_Down_化形);
        F_绑定(k.精魄, F_Key_Down_精魄);
        F_绑定(k.跳跃, F_Key_Down_跳跃, F_Key_Up_跳跃);
        F_绑定(k.轻攻击, F_Key_Down_轻攻击, F_Key_Up_轻攻击);
        F_绑定(k.棍花, F_Key_Down_棍花, F_Key_Up_棍花);
        F_绑定(k.重攻击, F_Key_Down_重攻击, F_Key_Up_重攻击);
        F_绑定(k.AK, F_Key_Down_AK);
        F_绑定(k.出租云, F_Key_Down_出租云);
        F_绑定(k.Any键盘, () => _Key_Down_Any键盘?.Invoke());
        F_绑定(k.Any手柄, () => _Key_Down_Any手柄?.Invoke());
        // Enabled only after every callback is attached.
        _HMLInput.Enable();
    }

    /// <summary>
    /// The lambdas are never removed; they live as long as the actions.
    /// </summary>
    void F_绑定(InputAction action, Action down, Action up = null)
    {
        // started fires when the action first leaves its resting state. If several bound controls
        // are held together, it does not fire again until all are released.
        action.started += _ => down();
        // canceled fires when the control returns to rest, giving the release events.
        if (up != null) action.canceled += _ => up();
    }

    private void OnDestroy()
    {
        // Disables both maps, since _QUASARELInput is the same object; subscribers to the events
        // stay attached.
        _HMLInput?.Disable();
    }

    #region 触屏按钮调用
    /// <summary>
    /// Entry points for touch buttons; the key bindings route through these same methods.
    /// </summary>
    public void F_Key_Down_交互() { _Key_Down_交互?.Invoke(); }
    public void F_Key_Down_翻滚() { _Key_Down_翻滚?.Invoke(); }
    public void F_Key_Down_修行() { _Key_Down_修行?.Invoke(); }
    public void F_Key_Down_饮酒() { _Key_Down_饮酒?.Invoke(); }
    public void F_Key_Down_定身术() { _Key_Down_定身术?.Invoke(); }
    public void F_Key_Down_隐身() { _Key_Down_隐身?.Invoke(); }
    public void F_Key_Down_猴子猴孙() { _Key_Down_猴子猴孙?.Invoke(); }
    public void F_Key_Down_化形() { _Key_Down_化形?.Invoke(); }
    public void F_Key_Down_精魄() { _Key_Down_精魄?.Invoke(); }
    public void F_Key_Down_跳跃() { _Key_Down_跳跃?.Invoke(); }
    public void F_Key_Down_轻攻击() { _Key_Down_轻攻击?.Invoke(); }
    public void F_Key_Down_棍花() { _Key_Down_棍花?.Invoke(); }
    public void F_Key_Down_重攻击() { _Key_Down_重攻击?.Invoke(); }
    public void F_Key_Down_AK() { _Key_Down_AK?.Invoke(); }
    public void F_Key_Down_出租云() { _Key_Down_出租云?.Invoke(); }
    public void F_Key_Up_跳跃() { _Key_Up_跳跃?.Invoke(); }
    public void F_Key_Up_轻攻击() { _Key_Up_轻攻击?.Invoke(); }
    public void F_Key_Up_棍花() { _Key_Up_棍花?.Invoke(); }
    public void F_Key_Up_重攻击() { _Key_Up_重攻击?.Invoke(); }
    #endregion
}
